/*
 * Takes a rifleman through a four-stage sequence that advances only while boat.BoatAtCorner()
 * returns true. It runs along the terrain to target1, climbs toward target2, runs to target3, then
 * stands turning toward the Player-tagged object and firing. The int number holds the stage and
 * only moves forward, and stage 4 has no exit. Each shot spawns the blood prefab and takes four
 * points from GameManager.health.
 */
using UnityEngine;

public class Marine_Troop_rifle : MonoBehaviour {
public GameObject blood;
private GameObject target;
private RaycastHit hit;
public MoveBoats boat;
public Transform target1;
public Transform target2;
public Transform target3;
public float rotationSpeed = 3f;
public float nextFire= 0.01f;
public float currentFire = 0.9f;
	public float moveSpeed = 1f;

	int number = 1;

void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// Every stage, firing included, is skipped on frames when the boat check returns false.
		if (boat.BoatAtCorner()) {
			if (number == 1){
				Vector3 mytransform = transform.position;
				float padding = transform.localScale.y / 8.0f;
			    // Snaps the height to the active terrain plus an eighth of the rifleman's y scale.
			    // For example, a y scale of 2 places it 0.25 units above the ground.
			    transform.position = new Vector3 (mytransform.x, Terrain.activeTerrain.SampleHeight (mytransform) + padding, mytransform.z);
				float distance = (target1.position - transform.position).magnitude;
			
			if (distance > 1){
				gameObject.animation.Play("Run");
				Vector3 velocity = target1.position - transform.position;
				// LookAt on the next line points at target1 in full 3D. The Slerp then tilts that
				// facing toward this level direction by rotationSpeed × deltaTime, for example
				// 0.06 per frame at 3 × 0.02 s.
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
					gameObject.animation.Stop("Run");
					gameObject.animation.Play("Climbing_ladder_up");
					// The climb moves straight at target2 at 2.5 units per second, vertically
					// included, without turning.
					float step = 2.5f * Time.deltaTime;
					transform.position = Vector3.MoveTowards(transform.position, target2.position, step);

					
				}
				if (distance <1){
					
					gameObject.animation.Stop("Climbing_ladder_up");
					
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
						// Turns at twice rotationSpeed, giving a factor of 6 × 0.02 s = 0.12 per
						// frame.
						transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*2*Time.deltaTime);


					EnemiesBehaviour();
						gameObject.animation.Play("Fire_standing");


			}
}
		}
	void EnemiesBehaviour(){
		
			if (Time.time>nextFire){
				nextFire=Time.time + currentFire;
				// Shots start at a fixed world height of 1.8 rather than at the rifleman's own
				// height.
				Vector3 HitTarget = new Vector3(gameObject.transform.position.x, 1.8f, gameObject.transform.position.z);
			
				Physics.Raycast(HitTarget,gameObject.transform.forward,out hit, Mathf.Infinity);

				Instantiate(blood,new Vector3(0.5f,0.5f,0f),Quaternion.identity );
				Debug.DrawLine(HitTarget,hit.point, Color.red);
				GameManager.health-=4;
				
		}
	}
}
