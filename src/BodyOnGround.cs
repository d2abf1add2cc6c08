using UnityEngine;

public class BodyOnGround : MonoBehaviour

{

    public bool OnGround;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    void OnCollisionEnter (Collision collision)
    {
        Debug.Log("Ground?? " + collision.transform.name);

          // Only a collider named Field_02 sets the flag; nothing here clears it.
          if (collision.transform.name == "Field_02")
        {
            OnGround = true;
        }
    }
}
