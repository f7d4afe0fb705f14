/*
 * Makes the object wander around where it started: it heads for a random goal within maxDist at
 * the starting height, moving at one unit per second and easing its rotation toward the goal. Once
 * within 0.1 of the goal it picks another.
 */
using UnityEngine;

public class FishMovements : MonoBehaviour {

	public Vector3 startingPoint;
	public float maxDist;
	public Vector3 rndShift;

	// Use this for initialization
	void Start () {
		startingPoint = transform.position;
		rndShift = startingPoint + (maxDist * Random.insideUnitSphere);
		rndShift.y = startingPoint.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(transform.position, rndShift) > 0.1f)
		{
			transform.position = Vector3.MoveTowards(transform.position, rndShift, Time.deltaTime);
			Quaternion newRot = Quaternion.LookRotation(rndShift - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, newRot, Time.deltaTime);
		}else{
			rndShift = startingPoint + (maxDist * Random.insideUnitSphere);
			rndShift.y = startingPoint.y;
		}
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log("Collision");
		foreach(ContactPoint contact in collision.contacts){
			// Each contact overwrites the goal, so the last contact's normal decides the new goal.
			rndShift = startingPoint + maxDist * (contact.normal);
			rndShift.y = startingPoint.y;
		}
	}
}
