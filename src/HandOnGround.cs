using UnityEngine;

public class HandOnGround : MonoBehaviour {
    public bool HandGround;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision col) 
	{
		if (col.transform.name == "grass") 
		{
			// Latches on the first contact with "grass"; nothing here clears it.
			HandGround = true;
		}
	}	
}
