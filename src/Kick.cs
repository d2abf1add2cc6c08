/*
 * Plays one penalty shot per scene load. In live mode, a mouse swipe sets the ball's force and
 * direction and the shot is stored in GlobalScript; in replay mode, Start slows time to 0.1 and
 * re-fires that stored shot through the chosen camera. Each frame, Update sweeps an aim angle,
 * picks the keeper's dive or crouch once the ball is kicked, and slides and animates the keeper
 * while the ball is in a box in front of goal. OnGUI's replay and restart buttons reload the
 * scene, so only GlobalScript statics carry over between shots.
 */
using UnityEngine;

public class Kick : MonoBehaviour {
    public admobScript admob;
    private Animator Anim;
    
	/// <summary>
	/// Trigger ids are hashed once so SetTrigger skips string lookups.
	/// </summary>
	private int JumpLeftHash = Animator.StringToHash("JumpLeft");
	private int JumpRightHash = Animator.StringToHash("JumpRight");
	private int CrouchHash = Animator.StringToHash("Crouch");
	private int StayHash = Animator.StringToHash("Stay");
	
	
	public GameObject Camera1;
	public GameObject Camera2;
	public GameObject Camera3;
	public GameObject Camera4;

	public GameObject GolKeeperCollider;
	public GameObject GolKeeper;
	public GameObject GolArea;

	/// <summary>
	/// Swept between 0 and about 20 by Update; it lifts the on-screen Angle marker by that many
	/// pixels, and at release it sets XAngle.
	/// </summary>
	public float Ballangle;
	public float force = 50f;
	public float rotation;
    public float XAngle;


    public bool LerpLeft = true;
	public bool LerpRight = true;

	private bool LeftHandOnGround;
	private bool RightHandOnGround;
		
	/// <summary>
	/// Copied into Time.timeScale every FixedUpdate: 1 for live play, 0.1 during replays.
	/// </summary>
	public float SlowMotion = 1f;
	/// <summary>
	/// Increase and Decrease flip the sweep direction of Ballangle; because Increase starts true,
	/// the sweep goes up first.
	/// </summary>
	private bool Increase = true;
	private bool Decrease;
	/// <summary>
	/// Set once the ball is kicked; from then on Update chooses the keeper's dive side or crouch
	/// every frame.
	/// </summary>
	private bool laydown;

	private Vector3 MouseDownPos;
	private Vector3 MouseUpPos;

	public AudioClip KickBall;
	private bool Gol;

    public GUIStyle Angle;
    public GUIStyle Goles;
	public GUIStyle Camera1Style;
	public GUIStyle Camera2Style;
	public GUIStyle Camera3Style;
	public GUIStyle Camera4Style;
    public GUIStyle RestartStyle;

	/// <summary>
	/// Dive direction: +1 sets Left2 and -1 sets Right2; it comes from the sign of the swipe's
	/// horizontal movement.
	/// </summary>
	int negative = 1;
	
	private bool Center;
	private bool Left1;
	private bool Left2;
	private bool LeftTube;
	private bool Right1;
	private bool Right2;
    private bool RightTube;
    /// <summary>
    /// Makes only the first live kick after a scene load record G_BallYAngle; RepeatKick sets it so
    /// a replay leaves the value as it is.
    /// </summary>
    private bool BallAngleSet;

    /// <summary>
    /// Blocks a second kick and makes the replay camera buttons appear.
    /// </summary>
    private bool Kicked;



    /// <summary>
    /// Puts the keeper at its starting spot before Start runs, so each reload begins from the same
    /// place.
    /// </summary>
    void Awake() {
		this.GolKeeper.transform.position = new Vector3(-35.27646f, 0.42f, 1.126115f);
	}

	void Start()
    {
		Anim = GolKeeper.transform.GetComponent<Animator> ();
		admob.ShowBanner();
        // Replay path: slow time tenfold, turn on exactly one of the four cameras from G_Camera
        // (any value other than 1, 2 or 3 picks camera 4), then re-fire the stored shot.
        if (GlobalScript.G_SlowMotion)
        {
			SlowMotion = 0.1f;
			
			if ( GlobalScript.G_Camera == 1) {
				Camera1.SetActive(true);
				Camera2.SetActive(false);
				Camera3.SetActive(false);
				Camera4.SetActive(false);
			}
			else if ( GlobalScript.G_Camera == 2) {
				Camera1.SetActive(false);
				Camera2.SetActive(true);
				Camera3.SetActive(false);
				Camera4.SetActive(false);
			}
			else if ( GlobalScript.G_Camera == 3) {
				Camera1.SetActive(false);
				Camera2.SetActive(false);
				Camera3.SetActive(true);
				Camera4.SetActive(false);
			}
			else 
			{
				Camera1.SetActive(false);
				Camera2.SetActive(false);
				Camera3.SetActive(false);
				Camera4.SetActive(true);
			}
			RepeatKick ();
		}
	}

    /// <summary>
    /// Rebuilds the last live kick from GlobalScript: the same ball rotation, dive side and force,
    /// with the same -force * 4 scaling along transform.forward as a live kick.
    /// </summary>
    void RepeatKick()
    {
        BallAngleSet = true;
		negative = GlobalScript.G_Negative;
		this.transform.rotation = GlobalScript.G_SMBallRotation;
		rotation = GlobalScript.G_Rotation;
		audio.PlayOneShot(KickBall);

		laydown = true;

		Kicked = true;

		this.rigidbody.isKinematic = false;
		Ballangle = 0;
		rotation = GlobalScript.G_Rotation;
		this.rigidbody.AddForce (transform.forward * -GlobalScript.G_SMForce * 4);
        XAngle = 0;
	}

	/// <summary>
	/// Replay buttons stack upward from the bottom-left in 80-pixel slots; each one sets replay
	/// mode and a camera, then reloads so Start replays the shot.
	/// </summary>
	void OnGUI()
    {
        Debug.Log("Kicked: " + Kicked);
        if (Kicked == true)
        {
            if (GUI.Button(new Rect(2, Screen.height -320, 80, 80), string.Empty, Camera1Style))
            {
				GlobalScript.G_SlowMotion = true;
				GlobalScript.G_Camera= 1;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(2, Screen.height - 240, 80, 80), string.Empty, Camera2Style))
            {
				GlobalScript.G_SlowMotion = true;
				GlobalScript.G_Camera = 2;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(2, Screen.height - 160, 80, 80), string.Empty, Camera3Style))
            {
				GlobalScript.G_SlowMotion = true;
				GlobalScript.G_Camera = 3;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(2, Screen.height - 80, 80, 80), string.Empty, Camera4Style))
            {
				GlobalScript.G_SlowMotion = true;
				GlobalScript.G_Camera = 4;
				Application.LoadLevel(Application.loadedLevelName);
			}
		}

        // Restart leaves replay mode and goes back to camera 1, may show an interstitial through
        // CheckShoots, then reloads.
        if (GUI.Button(new Rect(Screen.width / 2 - 40, Screen.height - 80, 80, 80), string.Empty, RestartStyle))
        {
			GlobalScript.G_SlowMotion = false;
			GlobalScript.G_Camera = 1;
			CheckShoots();
			Application.LoadLevel(Application.loadedLevelName);
		}

		GUI.Box(new Rect(Screen.width - 60, Screen.height / 2 - 12, 25, 25), GlobalScript.G_Gol.ToString(), Goles);

		if (GlobalScript.G_SlowMotion == false)
        {
			// The marker rises from 35 pixels above the bottom by Ballangle; for example, at
			// Ballangle 20 its top is at Screen.height - 55.
			GUI.Box(new Rect(Screen.width - 35, Screen.height - 35 -  Ballangle , 25, 25), string.Empty, Angle);
		}
        
	}

    /// <summary>
    /// Puts the shot state back to live defaults and shows only camera 1, without reloading the
    /// scene.
    /// </summary>
    void RestartGame()
    {
        GlobalScript.G_SlowMotion = false;

        Camera1.SetActive(true);
        Camera2.SetActive(false);
        Camera3.SetActive(false);
        Camera4.SetActive(false);


        SlowMotion = 1;
        Increase = true;
        Decrease = false;
        negative = 1;
        laydown = false;
        Gol = false;
        Kicked = false;
    }

	/// <summary>
	/// Reapplies the time scale every physics step, so setting SlowMotion is enough to slow the
	/// whole scene.
	/// </summary>
	void FixedUpdate()
    { 
        Time.timeScale = SlowMotion;
        Gol = GolArea.transform.GetComponent<Gol>().VarGol;
	}

	void Update()
    {
		// Once BodyOnGround reports the keeper down, both lerps stop and the keeper no longer
		// slides toward the ball.
		if (GolKeeperCollider.transform.GetComponent<BodyOnGround>().OnGround == true)
        {
			LerpLeft = false; LerpRight = false;
		}

		// The keeper reacts only while the ball is in a box: z between -0.059 and G_SMForce / 50,
		// y below about 2.46, and x between about -38.53 and -32.04. For example, a force of 100
		// gives an upper z bound of 2.
		if (this.transform.position.z < GlobalScript.G_SMForce / 50)
        {
			if (this.transform.position.z > -0.05945301f)
            {
				if (this.transform.position.y < 2.458966f)
                {
					if (this.transform.position.x > -38.53197f)
                    {
						if (this.transform.position.x < -32.03586f)
                        {
							this.GolKeeper.rigidbody.isKinematic = false;
							if (Center == true)
                            {
							}
							if (Left2 == true && LerpLeft == true)
                            {
								// Speed is G_SMForce / 100 * (1 - 1 / 1.7), about 0.41 * G_SMForce
								// / 100; a force of 100 gives about 0.41.
								Anim.speed = GlobalScript.G_SMForce / 100 - (GlobalScript.G_SMForce / 100/1.7f);
								Debug.Log("AnimSpeed: " + Anim.speed);
								Anim.SetTrigger(JumpLeftHash);
								// Each frame moves the keeper deltaTime * 5 of the way toward the
								// ball's x and y while keeping its own z.
								this.GolKeeper.transform.position = Vector3.Lerp(this.GolKeeper.transform.position, new Vector3(this.transform.position.x, this.transform.position.y, this.GolKeeper.transform.position.z), Time.deltaTime *5);
							}

							if (Right2 == true && LerpRight == true)
                            {
								Anim.speed = GlobalScript.G_SMForce / 100 - (GlobalScript.G_SMForce / 100 / 1.7f);
								Debug.Log("AnimSpeed: " + Anim.speed);
								Anim.SetTrigger(JumpRightHash);
								this.GolKeeper.transform.position = Vector3.Lerp(this.GolKeeper.transform.position, new Vector3(this.transform.position.x, this.transform.position.y, this.GolKeeper.transform.position.z), Time.deltaTime * 5);
							}
						}
					}
				}
			}
		}

		Gol = GolArea.transform.GetComponent<Gol>().VarGol;
		if (laydown == true)
        {
			// A swipe with rotation within ±0.021 counts as straight and the keeper crouches;
			// otherwise negative picks the side, and Left2 or Right2 stays set for the rest of the
			// shot.
			if ((rotation < -0.021f) || (rotation > 0.021f)) 
            {
				if (negative > 0)
                {
					Left2 = true;
				}
				else 
                {
					Right2 = true;
				}
				
			}
            else 
            {
				Anim.SetTrigger (CrouchHash);
			}
			
			
		}
		
		
		// At 120 per second, Ballangle climbs from 0 to 20 or slightly more in about 1/6 second,
		// then falls back to 0 at the same rate.
		if (Increase == true)
        {
			
			Ballangle += 120 * Time.deltaTime;
			if (Ballangle >= 20)
            {
				
				Increase = false;
				Decrease = true;
			}
		}
		if (Decrease == true)
        {			
			Ballangle -= 120 * Time.deltaTime;
			if (Ballangle <= 0)
            {
				
				Increase = true;
				Decrease = false;
			}
		}

        if (GlobalScript.G_SlowMotion == false)
        {
            // ray.origin is the pointer's point on the camera's near plane, so the swipe is
            // measured in world units there.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            {
                if (Input.GetMouseButtonDown(0))
                {
					// Any press hides the first-open hint drawn by Scripts by clearing
					// G_FirstOpen.
					GlobalScript.G_FirstOpen = false;
					MouseDownPos = ray.origin;
				}
				if (Input.GetMouseButtonUp(0) && Kicked == false)
                { 
					MouseUpPos = ray.origin;

					// A downward swipe gives positive force; for example, a drop of 0.01 units
					// gives 100, and the ball is pushed with transform.forward * -400.
					force = (MouseDownPos.y - MouseUpPos.y) * 10000;

					// A leftward swipe (down x greater than up x) gives positive rotation, which
					// sets negative to -1, so the keeper dives right.
					rotation = (MouseDownPos.x - MouseUpPos.x) * 5;

					GlobalScript.G_Rotation = rotation;
					if (rotation > 0)
                    {
						negative = -1;
					}
					else 
                    {
						negative = 1;
					}
					GlobalScript.G_Negative = negative;
					// Scales the aim to at most about 0.17: 0.38 * 20 / 45 ≈ 0.169.
					XAngle = 0.38f * Ballangle / 45;  
					if (BallAngleSet == false) {
						GlobalScript.G_BallYAngle = Ballangle;
						BallAngleSet = true;
						Debug.Log( GlobalScript.G_BallYAngle);
					}
                    
                    // Writes XAngle and rotation straight into the quaternion's x and y components
                    // and keeps the current z and w; these are quaternion values, not Euler
                    // degrees.
                    this.transform.rotation = new Quaternion(-XAngle, -rotation, transform.rotation.z, transform.rotation.w);

					audio.PlayOneShot(KickBall);

					laydown = true;
					
					this.rigidbody.isKinematic = false;

					// The force follows the rotation set just above, so aim and power combine
					// here; both are then stored for replay.
					this.rigidbody.AddForce(transform.forward * -force * 4);

					GlobalScript.G_SMForce = force;
					GlobalScript.G_SMBallRotation = this.transform.rotation;
					Kicked = true;
					
					// This total is what CheckShoots compares when Restart is pressed.
					GlobalScript.G_Shoots++;
				} 
			}
		}
        else 
        {
							
		}
	}

    void OnMouseDown()
    {
       
    }

    /// <summary>
    /// Fires once more than two shots have been taken; G_Shoots is static and is not reset in this
    /// class, so every later restart shows one too.
    /// </summary>
    void CheckShoots() {
		if (GlobalScript.G_Shoots > 2) {
            Debug.Log("Calling Show interstitial");
			ShowInterstitial();
		}
	}


    /// <summary>
    /// The banner hidden here comes back when Start calls ShowBanner after the next scene load.
    /// </summary>
    private void ShowInterstitial()
    {
        Debug.Log("Show interstitial");
		admob.ShowInterstitial();
		admob.HideBanner();
	}
    void restart()
    {
        Application.LoadLevel(Application.loadedLevelName);
    } 
	
	void OnCollisionEnter(Collision col) 
	{
        // Logs the name of every collider the ball hits.
        Debug.Log(col.transform.name);
        
        if (col.transform.name == "Capsule")
        {
		}
        
	}
}
