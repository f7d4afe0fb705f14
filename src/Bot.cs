/*
 * Hovers a rigidbody by raycasting down from each thruster and pushing up harder the closer the
 * ground is; drag stays zero until the object drops below parachuteHeight, then the saved drag
 * returns.
 */
using UnityEngine;

public class Bot : MonoBehaviour {
	
	public float thrusterStrength;
	public float thrusterDistance;
	public float additionalMass;
	public Transform[] thrusters;
	
	private float tempDrag;
	public float parachuteHeight = 50;
	
	
	void Start () {
		tempDrag = rigidbody.drag;
		rigidbody.drag = 0;
	}
	
	

	void FixedUpdate () {
		RaycastHit hit;
		foreach(Transform thruster in thrusters){

		if(Physics.Raycast(thruster.position, thruster.up*-1, out hit, thrusterDistance)){
			Vector3 force;
			// Lift falls off linearly with distance: a hit 2 units away with thrusterDistance 10
			// gives 0.8 of full strength, and a hit at the full range gives zero.
			float distancePowwer =1 - (hit.distance / thrusterDistance);
			force = thruster.up * thrusterStrength * distancePowwer;
			force = force *Time.deltaTime * (rigidbody.mass + additionalMass);
			rigidbody.AddForceAtPosition(force,thruster.position);
			
		}
	}
	
		if(this.transform.position.y < parachuteHeight){
			rigidbody.drag =tempDrag;
		}		
	}
}
