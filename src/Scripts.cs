using UnityEngine;

public class Scripts : MonoBehaviour {

    public GUIStyle DragFingerStyle;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnGUI()
    {
		// The hint stays until the first press sets G_FirstOpen to false in Kick.
		if (GlobalScript.G_FirstOpen == true) {
			if (GUI.Button (new Rect (Screen.width / 2 - 41, Screen.height / 2 - 56, 83, 112), string.Empty, DragFingerStyle)) {
				// Tapping the hint reloads the scene in replay mode with camera 1, using whatever
				// replay values are stored.
				GlobalScript.G_SlowMotion = true;
				GlobalScript.G_Camera = 1;
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
	}
}
