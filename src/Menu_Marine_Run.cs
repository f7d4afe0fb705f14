/*
 * Moves a menu marine through a staged route once boat.BoatAtCorner() returns true. It runs along
 * the terrain to target1, moves straight to target2, runs to target3, then stands turning toward
 * the Player-tagged object while the standing fire animation plays. No shots, raycasts or health
 * changes happen here, and stage 4 is the last, with no exit.
 */
using UnityEngine;

public class Menu_Marine_Run : MonoBehaviour {
	private GameObject target;
	private RaycastHit hit;
	public MoveBoats boat;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public float rotationSpeed = 3f;
	public float moveSpeed = 1f;
	
	int number = 1;
	
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (boat.BoatAtCorner()) {
			if (number == 1){
				Vector3 mytransform = transform.position;
				float padding = transform.localScale.y / 8.0f;
				transform.position = new Vector3 (mytransform.x, Terrain.activeTerrain.SampleHeight (mytransform) + padding, mytransform.z);
				float distance = (target1.position - transform.position).magnitude;
				
				if (distance > 1){
					gameObject.animation.Play("Run");
					Vector3 velocity = target1.position - transform.position;
					// LookAt has already pointed at the waypoint in full 3D, so only the Slerp
					// sees this flattened direction. Each frame it tilts the marine toward level
					// by the Slerp factor.
					velocity.y=0;
					transform.LookAt(target1);
					transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
					transform.position += transform.forward * moveSpeed  * Time.deltaTime;
					
					
					
				}
				if (distance <1){
					
					number =2;
				}
				
			}
			else if (number == 2){
				float distance = (target2.position - transform.position).magnitude;
				if (distance > 1){
					float step = 2.5f * Time.deltaTime;
					// Moves at 2.5 units per second straight toward target2, with no turning, and
					// starts no new animation.
					transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
					
				}
				if (distance <1){
					
					number = 3;
				}
			}
				else if (number==3) 
				{
					
					float distance = (target3.position - transform.position).magnitude;
					if (distance > 1){
						gameObject.animation.Play("Run");
						Vector3 velocity = target3.position - transform.position;
						transform.LookAt(target3);
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
						transform.position += transform.forward * moveSpeed  * Time.deltaTime;
					}
					if (distance <1){
						
						
						number =4;
						gameObject.animation.Stop("Run");
						
					}
				}
				else if (number == 4){
					Vector3 velocity = target.transform.position - transform.position;
					// Turns at twice rotationSpeed each frame, so the marine keeps tracking the
					// target as it moves.
					transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*2*Time.deltaTime);
			
					
						gameObject.animation.Play("Fire_standing");

					
				}
		}
	}
}
