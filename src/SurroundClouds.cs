using UnityEngine;

public class SurroundClouds : MonoBehaviour {

	GameObject theGod;

	// Use this for initialization
	void Start () {
		// An object named "God" must exist at start.
		theGod = GameObject.Find("God");
	}
	
	// Update is called once per frame
	void Update () {
		// Follows on x and z only and keeps its own height.
		transform.position = new Vector3(theGod.transform.position.x, transform.position.y, theGod.transform.position.z);
	}
}
