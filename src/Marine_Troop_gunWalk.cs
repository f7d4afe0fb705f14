/*
 * Patrols a machine-gunner back and forth between target1 and target2 until the static
 * GameManager.emeniesStartAttack flag becomes true. It then stops patrolling, turns toward the
 * Player-tagged object and fires on a cooldown. Each shot spawns the blood prefab and takes one
 * point from GameManager.health.
 */
using UnityEngine;

public class Marine_Troop_gunWalk : MonoBehaviour {
public GameObject blood;
	private float number;
	public Transform target1;
	public Transform target2;
	private GameObject playerTarget;
	private RaycastHit hit;
	private bool IsFiring;
	float rotationSpeed = 10f, moveSpeed = 2f;
	private float nextFire= 0.01f ;
	private float currentFire = 0.9f;

	// Use this for initialization
	void Start () {
		// Clears the shared attack flag when this component starts, dropping any earlier true
		// value. Other code must set it again to trigger the attack.
		GameManager.emeniesStartAttack=false;
		number = 1;
		playerTarget = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(number==1){
			float distance = (target1.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target1.position - transform.position;
				// Zeroing the vertical part keeps the gunner upright and moving level, even when a
				// waypoint sits higher or lower.
				velocity.y=0;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


			}
			// Reaching target1 switches the patrol to target2, and reaching target2 switches it
			// back, so the two stages alternate.
			if (distance <1){
				
				number =2;
				
			}
			
		}
		else if ( number == 2) {
			
			float distance = (target2.position - transform.position).magnitude;
			if (distance > 1){
				
				Vector3 velocity = target2.position - transform.position;
				velocity.y=0;
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;


				
			}
			if (distance <1){
				
				
				number = 1;
			}
			
			
			
			
		}
		if(GameManager.emeniesStartAttack){

			Vector3 velocity = playerTarget.transform.position - transform.position;
			transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);

			EnemiesBehaviour();
			gameObject.animation.Play("MG_OneHand_shooting_staying");
			// Stage 0 matches neither patrol branch, so once the flag is seen the gunner no longer
			// walks.
			number = 0;
		}
	}
	void EnemiesBehaviour(){
		
			if (!IsFiring && Time.time>nextFire){
				nextFire=Time.time + currentFire;
				Vector3 HitTarget = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
			
				Physics.Raycast(HitTarget,gameObject.transform.forward,out hit, Mathf.Infinity);

				Instantiate(blood,new Vector3(0.5f,0.5f,0f),Quaternion.identity );
				Debug.DrawLine(HitTarget,hit.point, Color.red);
				GameManager.health--;

		}
	}
}
