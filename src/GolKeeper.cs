using UnityEngine;

public class GolKeeper : MonoBehaviour {

	public bool Kept;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision col)
	{
		{
			// The name match is exact and case-sensitive.
			if (col.transform.name == "ball")
            {
				Debug.Log("Ball Kept");
				Kept = true;
			}
		}
	}

}
