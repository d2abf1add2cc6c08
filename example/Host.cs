// Plays the engine's part for the scripts in src/: builds the scenes in code, sends the scripts'
// messages frame by frame, moves the bodies and reports the ball's contacts. No scene files,
// art or sound: styles and clips are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Host
{
    // The goal mouth: 7.32 wide about the keeper's start x, 2.44 high, its line just behind the
    // lower z bound of Kick's dive box.
    const float GoalX = -35.27646f, GoalLine = -0.06f;

    public readonly List<GameObject> objects = new List<GameObject>();

    public GameObject Find(string name)
    {
        return objects.Find(o => o.name == name);
    }

    // The names of the cameras that are on.
    public List<string> ActiveCameras()
    {
        return objects.FindAll(o => o.name.StartsWith("Camera") && o.activeSelf).ConvertAll(o => o.name);
    }

    // Builds the scene anew, then Awake and Start on every behaviour; GlobalScript's statics stay.
    public void Load(string scene)
    {
        Application.requestedLevel = null;
        if (scene != "Menu" && scene != "Game")
        {
            Debug.Log("no scene named " + scene);
            return;
        }
        objects.Clear();
        GUI.drawn.Clear();
        Application.loadedLevelName = scene;
        if (scene == "Menu")
        {
            BuildMenu();
        }
        else
        {
            BuildGame();
        }
        Send("Awake");
        Send("Start");
    }

    // One frame; a scene asked for by Application.LoadLevel is loaded after it.
    public void Frame()
    {
        Send("FixedUpdate");
        Move();
        Send("Update");
        GUI.drawn.Clear();
        Send("OnGUI");
        Input.buttonDown = false;
        Input.buttonUp = false;
        if (Application.requestedLevel != null)
        {
            Load(Application.requestedLevel);
        }
    }

    // A frame in which the mouse button is pressed (down) or released at screen point x, y.
    public void Mouse(bool down, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonDown = down;
        Input.buttonUp = !down;
        Frame();
    }

    void Send(string message)
    {
        foreach (var o in objects.ToArray())
        {
            if (o.activeSelf)
            {
                o.SendMessage(message);
            }
        }
    }

    // Bodies that are not kinematic move by their velocity. The ball stops on reaching the
    // keeper, or enters the goal's trigger on crossing the line inside the mouth.
    void Move()
    {
        var ball = Find("ball");
        Vector3 before = ball == null ? new Vector3() : ball.transform.position;
        foreach (var o in objects)
        {
            if (o.rigidbody != null && !o.rigidbody.isKinematic)
            {
                o.transform.position = o.transform.position + o.rigidbody.velocity * Time.deltaTime;
            }
        }
        if (ball == null)
        {
            return;
        }
        Vector3 after = ball.transform.position;
        var keeper = Find("GolKeeper");
        Vector3 spot = keeper.transform.position;
        if (before.z > spot.z && after.z <= spot.z && Math.Abs(after.x - spot.x) < 0.8f && Math.Abs(after.y - spot.y) < 1.2f)
        {
            ball.rigidbody.velocity = new Vector3();
            keeper.SendMessage("OnCollisionEnter", new Collision { transform = ball.transform });
        }
        else if (before.z > GoalLine && after.z <= GoalLine && Math.Abs(after.x - GoalX) < 3.66f && after.y < 2.44f)
        {
            Find("GolArea").SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        }
    }

    GameObject Add(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        objects.Add(o);
        return o;
    }

    // Every GUIStyle and AudioClip field gets a blank placeholder named after the field.
    static void Placeholders(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle { name = field.Name });
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip { name = field.Name });
            }
        }
    }

    void BuildMenu()
    {
        Placeholders(Add("MenuBall").AddComponent<BallRotate>());
        Add("Title").AddComponent<ObjGrowLerp>();
        Add("GlobalScript").AddComponent<GlobalScript>();
    }

    void BuildGame()
    {
        var admob = Add("Admob").AddComponent<admobScript>();
        admob.gameObject.AddComponent<AdmobAds>().admob = admob;
        Add("DataSource").AddComponent<DataSource>();
        Placeholders(Add("Scripts").AddComponent<Scripts>());
        Add("Field_02", GoalX, 0, 5).AddComponent<Collider>();

        // Kick.Awake puts the keeper at its start spot.
        var keeper = Add("GolKeeper");
        keeper.AddComponent<Rigidbody>().isKinematic = true;
        keeper.AddComponent<Animator>();
        keeper.AddComponent<GolKeeper>();
        var body = Add("GolKeeperBody", GoalX, 0.9f, 1.126115f);
        body.AddComponent<Collider>();
        body.AddComponent<BodyOnGround>();
        var hand = Add("GolKeeperHand", GoalX + 0.6f, 1.4f, 1.126115f);
        hand.AddComponent<Collider>();
        hand.AddComponent<HandOnGround>();

        var golArea = Add("GolArea", GoalX, 1.22f, GoalLine);
        golArea.AddComponent<AudioSource>();
        golArea.AddComponent<Collider>();
        var gol = golArea.AddComponent<Gol>();
        gol.admob = admob;
        Placeholders(gol);

        // On the penalty spot, turned a full turn about y so that the angle marker lifts the shot.
        var ball = Add("ball", GoalX, 0.11f, 11);
        ball.transform.rotation = new Quaternion(0, 0, 0, -1);
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Collider>();

        // Camera 1 stands behind the spot facing the goal; 2 beside the goal, 3 behind the net,
        // 4 follows the ball.
        var kick = ball.AddComponent<Kick>();
        Placeholders(kick);
        kick.admob = admob;
        kick.GolArea = golArea;
        kick.GolKeeper = keeper;
        kick.GolKeeperCollider = body;
        kick.Camera1 = Add("Camera1", GoalX, 1.5f, 14);
        kick.Camera1.transform.rotation = new Quaternion(0, 1, 0, 0);
        Camera.main = kick.Camera1.AddComponent<Camera>();
        kick.Camera2 = Add("Camera2", GoalX + 8, 1.5f, 4);
        kick.Camera3 = Add("Camera3", GoalX, 2, -6);
        kick.Camera4 = Add("Camera4");
        kick.Camera4.AddComponent<FollowBall>().Ball = ball;
    }
}
