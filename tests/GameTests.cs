/*
 * Each test gets a fresh Host, returns GlobalScript's statics and Time.timeScale to their starting
 * values, points Application.persistentDataPath at a new temporary folder and sends console output
 * to a StringWriter. Tests then load a scene and drive it with the Swipe and Tap helpers, which
 * feed press and release frames through Host.Mouse. They check the results through objects found
 * by name, the GUI.drawn list, the saved Config.xml and the captured log, where sounds appear as
 * "sound: " lines and ads as "admob: " lines.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// GlobalScript's fields are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes through the example's Host, as the example itself does.
public class GameTests : IDisposable
{
    readonly Host host = new Host();
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // The statics outlive every Host and earlier tests change them, so each test sets them
        // before loading any scene.
        GlobalScript.G_SlowMotion = false;
        GlobalScript.G_Gol = 0;
        GlobalScript.G_Shoots = 0;
        GlobalScript.G_FirstOpen = true;
        GlobalScript.G_Camera = 1;
        Time.timeScale = 1;
        // A new folder per test means no test reads a Config.xml left by another. Reading the
        // property in Dispose creates the folder, so Directory.Delete finds it even when the test
        // saved nothing.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // The stub's Debug.Log writes to Console, so sounds and ad calls end up in this log for
        // the asserts.
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    T Script<T>(string name) where T : Component
    {
        // Host.Find gives null for an unknown name, and this call then throws a
        // NullReferenceException.
        return host.Find(name).GetComponent<T>();
    }

    // Pressed at (400, 300) and, frames later, released 100 pixels lower and dx to the side.
    void Swipe(float dx = 0, int frames = 4)
    {
        host.Mouse(true, 400, 300);
        // The press and the release are frames too, so the loop adds frames - 2 plain frames; with
        // the default of 4 that is press, two frames, release.
        for (int i = 2; i < frames; i++)
        {
            host.Frame();
        }
        host.Mouse(false, 400 + dx, 200);
    }

    void Tap(float x, float y)
    {
        host.Mouse(true, x, y);
        // GUI.Button answers only in the release frame; Input y counts from the bottom, so Tap(42,
        // 120) lands at GUI y 480 - 120 = 360.
        host.Mouse(false, x, y);
    }

    string SavedGol()
    {
        var config = new XmlDocument();
        config.Load(Path.Combine(Application.persistentDataPath, "Config.xml"));
        return config.SelectSingleNode("//gol").InnerText;
    }

    static Collision Hit(string name)
    {
        // The object is not added to the host's list, so it gets no messages and is never moved;
        // it only names the other party of the contact.
        return new Collision { transform = new GameObject(name).transform };
    }

    [Fact]
    public void MenuTurnsTheBallEasesTheTitleAndDrawsTheBackground()
    {
        host.Load("Menu");
        host.Frame();
        // After one 0.02 s frame, a 15-per-second turn is 0.3 degrees, and AngleAxis keeps the
        // sine of half of that in x, negative here.
        Assert.Equal(-MathF.Sin(15 * 0.02f / 2 * MathF.PI / 180), host.Find("MenuBall").transform.rotation.x, 6);
        // Matches one normalized Quaternion.Lerp step with t = 0.04 from identity toward a 60
        // degree turn about x: x = 0.04·sin 30° = 0.02 and w = 0.96 + 0.04·cos 30°, both divided
        // by the length.
        Assert.Equal(0.02f / MathF.Sqrt(0.02f * 0.02f + MathF.Pow(0.96f + 0.04f * MathF.Cos(MathF.PI / 6), 2)), host.Find("Title").transform.rotation.x, 5);
        Assert.Contains(GUI.drawn, d => d.kind == "Box" && d.rect.Equals(new Rect(0, 0, Screen.width, Screen.height)));
    }

    [Fact]
    public void StartLoadsTheNamedSceneAndTheStaticsStay()
    {
        host.Load("Menu");
        GlobalScript.G_Gol = 7;
        GlobalScript.Start("Game");
        // Start only asks for the scene, and the frame loads it once it ends.
        host.Frame();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.NotNull(host.Find("ball"));
        Assert.Equal(7, GlobalScript.G_Gol);
    }

    [Fact]
    public void SwipeKicksTheBallOnceAndStoresTheShot()
    {
        host.Load("Game");
        var kick = Script<Kick>("ball");
        // The ray origins of the press and release points give the expected values: the height
        // difference times 10000 for the force and the side difference times 5 for G_Rotation.
        // Releasing lower makes down.y larger, so the force is positive.
        Vector3 down = Camera.main.ScreenPointToRay(new Vector3(400, 300, 0)).origin;
        Vector3 up = Camera.main.ScreenPointToRay(new Vector3(410, 200, 0)).origin;
        Swipe(10);
        float force = (down.y - up.y) * 10000;
        Assert.False(GlobalScript.G_FirstOpen);
        Assert.Equal(force, GlobalScript.G_SMForce, 2);
        Assert.Equal((down.x - up.x) * 5, GlobalScript.G_Rotation, 5);
        Assert.Equal(-1, GlobalScript.G_Negative);
        // Four frames of the marker at 120 a second.
        Assert.Equal(9.6f, GlobalScript.G_BallYAngle, 3);
        // 0.38 × 9.6 / 45 ≈ 0.0811.
        Assert.Equal(0.38f * 9.6f / 45, kick.XAngle, 5);
        Assert.Equal(-GlobalScript.G_Rotation / MathF.Sqrt(kick.XAngle * kick.XAngle + kick.rotation * kick.rotation + 1), kick.transform.rotation.y, 5);
        Assert.Equal(kick.transform.rotation, GlobalScript.G_SMBallRotation);
        Assert.False(kick.rigidbody.isKinematic);
        // A push of -force × 4 along forward, for mass 1 over one 0.02 s step.
        Assert.Equal(kick.transform.forward.z * -force * 4 * 0.02f, kick.rigidbody.velocity.z, 2);
        Assert.Contains("sound: KickBall", log.ToString());
        Assert.Equal(1, GlobalScript.G_Shoots);

        // A second swipe in the same scene changes neither the shot count nor the stored force.
        Swipe(-10);
        Assert.Equal(1, GlobalScript.G_Shoots);
        Assert.Equal(force, GlobalScript.G_SMForce, 2);
    }

    [Fact]
    public void KeeperStartsAtItsSpotAndDivesTowardTheBall()
    {
        host.Load("Game");
        var keeper = host.Find("GolKeeper");
        // ToString rounds to two places, so the start x of -35.27646 shows as -35.28.
        Assert.Equal("(-35.28, 0.42, 1.13)", keeper.transform.position.ToString());
        Swipe(-10);
        host.Frame();
        host.Frame();
        var animator = keeper.GetComponent<Animator>();
        Assert.Contains(Animator.StringToHash("JumpLeft"), animator.triggers);
        // F/100 - F/100/1.7 = F/100 × (1 - 1/1.7), about 0.41 × F/100.
        Assert.Equal(GlobalScript.G_SMForce / 100 - GlobalScript.G_SMForce / 100 / 1.7f, animator.speed, 4);
        Assert.False(keeper.rigidbody.isKinematic);
        Assert.True(keeper.transform.position.x > -35.27646f);
        Assert.True(keeper.transform.position.y > 0.42f);
    }

    [Theory]
    [InlineData(0, "Crouch")]
    [InlineData(10, "JumpRight")]
    public void SpinPicksTheKeepersMove(float dx, string move)
    {
        host.Load("Game");
        Swipe(dx);
        host.Frame();
        host.Frame();
        var triggers = Script<Animator>("GolKeeper").triggers;
        Assert.Contains(Animator.StringToHash(move), triggers);
        Assert.DoesNotContain(Animator.StringToHash("JumpLeft"), triggers);
    }

    [Fact]
    public void KeeperStopsOnceItsBodyTouchedTheField()
    {
        host.Load("Game");
        var keeper = host.Find("GolKeeper").transform;
        Swipe(10);
        host.Frame();
        var before = keeper.position;
        host.Frame();
        Assert.NotEqual(before, keeper.position);
        // The host never reports this contact itself, so the test sends it straight to the body.
        host.Find("GolKeeperBody").SendMessage("OnCollisionEnter", Hit("Field_02"));
        before = keeper.position;
        host.Frame();
        Assert.Equal(before, keeper.position);
    }

    [Fact]
    public void GoalIsCountedSavedAndCheered()
    {
        host.Load("Game");
        var admob = Script<admobScript>("Admob");
        Swipe();
        // The goal's trigger comes from Host.Move once the ball crosses GoalLine inside the mouth;
        // 12 frames after a straight swipe is what this test allows for that.
        for (int i = 0; i < 12; i++)
        {
            host.Frame();
        }
        Assert.Equal(1, GlobalScript.G_Gol);
        Assert.Equal("1", SavedGol());
        Assert.Equal(1, admob.interstitialsShown);
        Assert.False(admob.bannerShown);
        Assert.True(Script<Gol>("GolArea").VarGol);
        Assert.Contains("sound: GolGrowd", log.ToString());
        Assert.Contains("sound: GolVoice", log.ToString());
    }

    [Fact]
    public void OnlyTheBallInLivePlayCountsAndOnlyOnceAScene()
    {
        host.Load("Game");
        var golArea = host.Find("GolArea");
        // Another collider entering the goal area must not count.
        golArea.SendMessage("OnTriggerEnter", Script<Collider>("Field_02"));
        Assert.False(golArea.GetComponent<Gol>().VarGol);
        golArea.SendMessage("OnTriggerEnter", Script<Collider>("ball"));
        // The second entry in the same scene must not raise the count.
        golArea.SendMessage("OnTriggerEnter", Script<Collider>("ball"));
        Assert.Equal(1, GlobalScript.G_Gol);

        GlobalScript.G_SlowMotion = true;
        // The static stays true across the Load, so this scene is a replay, and its goal neither
        // counts nor changes the saved file.
        host.Load("Game");
        host.Find("GolArea").SendMessage("OnTriggerEnter", Script<Collider>("ball"));
        Assert.Equal(1, GlobalScript.G_Gol);
        Assert.Equal("1", SavedGol());
        Assert.True(Script<Gol>("GolArea").VarGol);
    }

    [Fact]
    public void DataSourceWritesTheDefaultThenLoadsTheSavedGoals()
    {
        GlobalScript.G_Gol = 3;
        host.Load("Game");
        // Loading writes the default file with 0 and leaves the 3 held in memory alone; the later
        // Load reads the edited file and gives 5.
        Assert.Equal("0", SavedGol());
        Assert.Equal(3, GlobalScript.G_Gol);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Config.xml"), GlobalScript.G_ConfigXML.Replace("<gol>0", "<gol>5"));
        host.Load("Game");
        Assert.Equal(5, GlobalScript.G_Gol);
    }

    [Fact]
    public void CameraButtonReplaysTheShotSlowlyFromThatCamera()
    {
        host.Load("Game");
        Swipe(10);
        Vector3 velocity = Script<Rigidbody>("ball").velocity;
        Quaternion rotation = host.Find("ball").transform.rotation;
        // GUI point (42, 360), the button that the asserts tie to Camera3.
        Tap(42, 120);
        Assert.True(GlobalScript.G_SlowMotion);
        Assert.Equal(new[] { "Camera3" }, host.ActiveCameras());
        var ball = host.Find("ball");
        Assert.Equal(rotation.y, ball.transform.rotation.y, 5);
        // Compared through ToString, so only to two decimal places.
        Assert.Equal(velocity.ToString(), ball.rigidbody.velocity.ToString());
        host.Frame();
        host.Frame();
        // At 0.1 each frame moves bodies by 0.002 s of velocity.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Contains(Animator.StringToHash("JumpRight"), Script<Animator>("GolKeeper").triggers);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 1)]
    public void RestartEndsTheReplayWithAnInterstitialAfterMoreThanTwoShots(int shoots, int interstitials)
    {
        GlobalScript.G_SlowMotion = true;
        GlobalScript.G_Camera = 3;
        GlobalScript.G_Shoots = shoots;
        host.Load("Game");
        var admob = Script<admobScript>("Admob");
        // GUI point (400, 440), near the bottom middle of the screen.
        Tap(400, 40);
        Assert.False(GlobalScript.G_SlowMotion);
        Assert.Equal(1, GlobalScript.G_Camera);
        Assert.Equal(interstitials, admob.interstitialsShown);
        Assert.Equal(interstitials == 0, admob.bannerShown);
        // The restart loaded a new scene, so Admob is a new object.
        Assert.NotSame(admob, Script<admobScript>("Admob"));
    }

    [Fact]
    public void HudShowsTheGoalsAndTheMarkerOnlyInLivePlay()
    {
        GlobalScript.G_Gol = 4;
        host.Load("Game");
        host.Frame();
        // The goal count is drawn 60 pixels from the right edge, at x 740.
        Assert.Contains(GUI.drawn, d => d.text == "4" && d.rect.x == Screen.width - 60);
        // 480 - 35 - 2.4 = 442.6, with 2.4 being one 0.02 s frame of the marker at 120 a second.
        Assert.Contains(GUI.drawn, d => d.style.name == "Angle" && Math.Abs(d.rect.y - (Screen.height - 35 - 2.4f)) < 0.01f);
        GlobalScript.G_SlowMotion = true;
        host.Load("Game");
        host.Frame();
        Assert.DoesNotContain(GUI.drawn, d => d.style.name == "Angle");
    }

    [Fact]
    public void HintShowsUntilTheFirstPressAndItsTapReplaysFromCamera1()
    {
        host.Load("Game");
        host.Frame();
        Assert.Contains(GUI.drawn, d => d.style.name == "DragFingerStyle");
        // The press and OnGUI fall in the same frame, so the hint is already gone from that
        // frame's drawing.
        host.Mouse(true, 100, 100);
        Assert.DoesNotContain(GUI.drawn, d => d.style.name == "DragFingerStyle");

        // A replay reads no press, so there the hint stays to be tapped.
        GlobalScript.G_FirstOpen = true;
        GlobalScript.G_SlowMotion = true;
        GlobalScript.G_Camera = 4;
        host.Load("Game");
        // Release at GUI point (400, 240), the middle of the screen.
        host.Mouse(false, 400, 240);
        Assert.True(GlobalScript.G_SlowMotion);
        Assert.True(host.Find("Camera1").activeSelf);
        Assert.False(host.Find("Camera4").activeSelf);
    }

    [Fact]
    public void ContactsSetTheirFlagsOnlyForTheirOwnNames()
    {
        host.Load("Game");
        var keeper = Script<GolKeeper>("GolKeeper");
        var body = Script<BodyOnGround>("GolKeeperBody");
        var hand = Script<HandOnGround>("GolKeeperHand");
        foreach (var o in new[] { "GolKeeper", "GolKeeperBody", "GolKeeperHand" })
        {
            host.Find(o).SendMessage("OnCollisionEnter", Hit("wall"));
        }
        Assert.False(keeper.Kept || body.OnGround || hand.HandGround);
        keeper.gameObject.SendMessage("OnCollisionEnter", Hit("ball"));
        body.gameObject.SendMessage("OnCollisionEnter", Hit("Field_02"));
        hand.gameObject.SendMessage("OnCollisionEnter", Hit("grass"));
        Assert.True(keeper.Kept && body.OnGround && hand.HandGround);
    }

    [Fact]
    public void FollowerStandsHalfAUnitBeyondTheBall()
    {
        host.Load("Game");
        Swipe();
        // Read before the frame, and the test expects exactly this point plus 0.5 in z afterwards.
        Vector3 ball = host.Find("ball").transform.position;
        host.Frame();
        Assert.Equal(new Vector3(ball.x, ball.y, ball.z + 0.5f), host.Find("Camera4").transform.position);
    }

    [Fact]
    public void GameStartShowsTheBannerFromBothScripts()
    {
        host.Load("Game");
        Assert.True(Script<admobScript>("Admob").bannerShown);
        // Splitting on the text gives one more part than there are matches, so this counts the
        // banner lines.
        Assert.Equal(2, log.ToString().Split("admob: banner shown").Length - 1);
    }
}
