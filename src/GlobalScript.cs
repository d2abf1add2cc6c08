/*
 * Static state shared across scene reloads: goal and shot counts, the last kick's force, rotation
 * and direction for slow-motion replay, camera choice and a config XML template; Start loads a
 * named scene.
 */
using UnityEngine;

public class GlobalScript : MonoBehaviour {

	public static bool AdVisible;
	public static bool G_SlowMotion = false;
	public static float G_BallYAngle;
	public static int G_Gol;
    public static int G_Shoots;
    public static bool G_FirstOpen = true;
    public static int G_Camera = 1;
    public static float G_Rotation;
    public static float G_SMForce;
    public static int G_Negative = 1;
    public static Quaternion G_SMBallRotation;
    public static string G_ConfigXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<config>\n<player></player>\n<gol>0</gol>\n</config>\n";

    public static void Start(string sceneToLoad)

    {
			Application.LoadLevel (sceneToLoad);
	}
}
