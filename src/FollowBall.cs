/*
 * Each physics step, puts this object at Ball's position moved 0.5 units along Z.
 */
using UnityEngine;

public class FollowBall : MonoBehaviour {

	public GameObject Ball;

	void Start () {
	
	}
	
	void FixedUpdate () {
        transform.position = new Vector3(Ball.transform.position.x, Ball.transform.position.y, Ball.transform.position.z + 0.5f);
	}
}
