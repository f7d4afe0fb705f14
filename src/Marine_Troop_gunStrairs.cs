/*
 * Moves a machine-gunner along a fixed chain of waypoint transforms, from target through target1
 * to target11. At the last one it holds, turning toward playerTarget and firing on a cooldown. The
 * float field number is the stage index: Update handles the stage it holds, steering toward that
 * waypoint and advancing the index once the gunner is close enough. Stage 0 uses an arrival radius
 * of 2 units, and every later stage uses 1 unit. Each shot takes one point from the static
 * GameManager.health.
 */
using UnityEngine;

public class Marine_Troop_gunStrairs : MonoBehaviour {
	/// <summary>
	/// Stage index compared against the whole numbers 0 to 11. Start sets it to 0, and it only
	/// increases until it stays at 11.
	/// </summary>
	private float number;
	public Transform target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	public Transform target7;
	public Transform target8;
	public Transform target9;
	public Transform target10;
	public Transform target11;
	/// <summary>
	/// Transform the gunner faces while firing at the end of the route. It is assigned in the
	/// Inspector rather than found by tag.
	/// </summary>
	public Transform playerTarget;
	private RaycastHit hit;
	private bool IsFiring;
	/// <summary>
	/// rotationSpeed 10 gives a Slerp factor of 10 × 0.02 s = 0.2 per frame at 50 frames per
	/// second, so turns settle within a few frames. moveSpeed is in units per second.
	/// </summary>
	float rotationSpeed = 10f, moveSpeed = 3f;
	private float nextFire= 0.01f ;
	/// <summary>
	/// Minimum seconds between shots. nextFire holds the Time.time after which the next shot may
	/// go.
	/// </summary>
	private float currentFire = 0.9f;

	// Use this for initialization
	void Start () {
		number = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Stage 0 is not part of the else-if chain below, so the frame that sets number to 1 also
		// runs the stage 1 branch.
		if(number==0){
			float distance = (target.position - transform.position).magnitude;
			if (distance > 2){

			Vector3 velocity = target.position - transform.position;
			// There is no LookAt here, so the gunner turns gradually and moves along its current
			// forward axis. Its path curves toward the waypoint instead of heading straight at it.
			transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
			transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			// A distance of exactly 2 matches neither test, so the gunner neither moves nor
			// advances that frame.
			if (distance <2){
				number =1;
				
			}
			
		}

		// Stages 1 to 10 repeat one pattern. While more than 1 unit from targetN, the gunner
		// steers and walks toward it, and once inside 1 unit it switches to stage N+1.
		if ( number == 1) {
			
			float distance = (target1.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target1.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;

	
				
			}
			if (distance <1){
				
						number =2;
			}
			

			
		}
		else if ( number == 2) {
			
			float distance = (target2.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target2.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
			number = 3;
			}
			
			
			
			
		}
		else if ( number == 3) {
			
			float distance = (target3.position - transform.position).magnitude;
			if (distance> 1){
				
				Vector3 velocity = target3.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
						number =4;
			}
			
		}
		else if ( number == 4) {
			
			float distance = (target4.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target4.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
						number =5;
			}
			

			
		}
		else if ( number == 5) {
			
			float distance = (target5.position - transform.position).magnitude;
			if (distance> 1){
				
				Vector3 velocity = target5.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
				number =6;
			}
			
		}
		else if ( number == 6) {
			
			float distance = (target6.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target6.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
		number =7;
			}
			

		}
		else if ( number == 7) {
			
			float distance = (target7.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target7.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
			number = 8;
			}
			

		}
		else if ( number == 8) {
			
			float distance = (target8.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target8.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
			number = 9;
			}
			

		}else if ( number == 9) {
			
			float distance = (target9.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target9.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			if (distance <1){
				
				
			number = 10;
			}
			

		}else if ( number == 10) {
			
			float distance = (target10.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target10.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;
	}
			if (distance <1){
				
				
			number = 11;
			}
			

		}
		else if ( number == 11) {
			
			float distance = (target11.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target11.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;

	
				
			}
			// Final stage: once at target11, the gunner stops moving, turns toward playerTarget
			// and fires whenever the cooldown allows.
			if (distance <1){
				Vector3 velocity = playerTarget.position - transform.position;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);

				

				EnemiesBehaviour();
				gameObject.animation.Play("MG_OneHand_shooting_staying");

				// Reassigning 11 keeps the gunner in this branch, so it keeps firing for as long
				// as the component runs.
				number = 11;
			}
			

			
		}
	}
	void EnemiesBehaviour(){
				
		if (!IsFiring && Time.time>nextFire){
				nextFire=Time.time + currentFire;
			// The ray starts at the gunner's own position and points along its forward axis, which
			// the Slerp above has been turning toward playerTarget.
			Vector3 HitTarget = new Vector3(gameObject.transform.position.x, transform.position.y, gameObject.transform.position.z);
			Physics.Raycast(HitTarget,gameObject.transform.forward,out hit, Mathf.Infinity);
				Debug.DrawLine(HitTarget,hit.point, Color.red);
				// With currentFire 0.9, this takes at most one point of health every 0.9 seconds
				// per gunner.
				GameManager.health--;
}
}
}
