/*
 * Spins its object about Vector3.left at 15 degrees per second and paints a full-screen box in
 * GuiBackground style.
 */
using UnityEngine;

public class BallRotate : MonoBehaviour {

    public GUIStyle GuiBackground;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Rotate(Vector3.left, 15 * Time.deltaTime);
	}
    void OnGUI()
    {
        GUI.Box(new Rect(0,0, Screen.width, Screen.height),string.Empty , GuiBackground);
    }
}
