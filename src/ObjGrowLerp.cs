/*
 * Each frame eases the object's rotation toward 60 degrees on X, keeping Y and Z, and flips GrowUp
 * when X rises past MaxSize or drops below MinSize.
 */
using UnityEngine;

public class ObjGrowLerp : MonoBehaviour {

	public GameObject ObjToGrow;
	public float MinSize;
	private bool GrowUp = true;
	public float MaxSize = 60f;
	public float Speed = 5f;
	void Start () {

        ObjToGrow = transform.gameObject;
	}
	

	void Update ()
	{
        ObjToGrow.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(60, ObjToGrow.transform.eulerAngles.y, ObjToGrow.transform.eulerAngles.z), 2 * Time.deltaTime);
		if (GrowUp) {

            if (ObjToGrow.transform.eulerAngles.x > MaxSize) {
				GrowUp = false;
			}
		}
		
		if (!GrowUp) {
            if (ObjToGrow.transform.eulerAngles.x < MinSize) {
				GrowUp = true;
			}
		}
	}
}
