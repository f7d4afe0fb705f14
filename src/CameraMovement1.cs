/*
 * Once the boat reports that it is at a corner, each frame moves the camera toward target1 and
 * turns it level toward that target. The code switches to stage 2 when the camera is within one
 * unit. Only stage 1 has movement code, so after that switch the camera stays where it is.
 */
using UnityEngine;



public class CameraMovement1 : MonoBehaviour {
	public MoveBoats boat;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public float moveSpeed=1;
	public float rotationSpeed=3;
	int number = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(boat.BoatAtCorner()){
			Debug.Log("Got it man");
		if(number == 1 ){
			float distance = (target1.position - this.transform.position).magnitude;
		if ( distance >1  )
		{
			Vector3 target = target1.position - this.transform.position;
			// Zeroing y keeps the slerp target heading level, even though LookAt has just pointed
			// straight at target1.
			target.y = 0;
			transform.LookAt (target1);
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;

		}
		
			if(distance<1){
				number=2;
			}
		}
		}
	}
}
