using UnityEngine;

public class DestoryLeadBolt : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject lead = GameObject.Find("LeadboltController");
		// Removes the LeadboltController object three seconds after this starts.
		Destroy(lead,3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
