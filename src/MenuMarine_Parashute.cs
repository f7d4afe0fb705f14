/*
 * Moves a parachuting menu enemy toward target1 at moveSpeed while it faces the Player-tagged
 * object. Within 35 units it plays the firing animation and runs EnemiesBehaviour, which every
 * currentFire seconds draws a debug ray and takes 1 from GameManager.health. Touching Ground or
 * Water removes the rigidbody and schedules children for destruction, and the same cleanup runs
 * once when the distance reaches zero.
 */
using UnityEngine;

public class MenuMarine_Parashute : MonoBehaviour {

		public float rotationSpeed = 3f;
		public float moveSpeed = 3f;
		private float nextFire = 0.01f;
		private float currentFire = 1.2f;
		
		public GameObject target1;
		private GameObject target;
		private RaycastHit hit;
		
		private bool OnEarth;
		private bool IsFiring;
		// Use this for initialization
		void Start () {
				target = GameObject.FindGameObjectWithTag ("Player");
		}
		
		// Update is called once per frame
		void Update () {
		
		float distance = (target1.transform.position - transform.position).magnitude;
		Vector3 lookDir = target.transform.position - transform.position;
		transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime);
		// MoveTowards stops exactly on target1, so the distance can become exactly zero, as the
		// zero branch below needs.
		if (distance>0f){
		transform.position = Vector3.MoveTowards(transform.position,target1.transform.position,moveSpeed*Time.deltaTime);
		}
		// Firing begins at 35 units while the enemy is still moving; at zero distance both
		// branches call EnemiesBehaviour in one frame, but nextFire lets only the first call
		// shoot.
		if (distance <= 35f ){
			animation.Play("Fire_standing");
			EnemiesBehaviour();
		}
		if (distance <= 0f ){
			animation.Play("Fire_standing");
			EnemiesBehaviour();
			// OnEarth keeps the landing cleanup to a single run.
			if(OnEarth == false){
				OnEarth = true;
				Destroy(rigidbody);
				int childs = transform.childCount;
				// With 4 children the loop runs three times, each time scheduling the child at
				// index 2.
				for (int i=childs-1 ; i > 0; i--) { 
					if(transform.GetChild(childs-1).gameObject != null){      
					
					Destroy(transform.GetChild(2).gameObject,0.5f);
					}
				}
				
			}
			
			
		}
		}
		
		
		void OnCollisionEnter(Collision collision){
			// Removing the physics body stops the fall, so afterwards only MoveTowards moves the
			// enemy.
			if(collision.collider.tag == "Ground" || collision.collider.tag == "Water"){
				Destroy(rigidbody);
				
				int childs = transform.childCount;
				for (int i=childs-1 ; i > 0; i--) { 
					if(transform.GetChild(childs-1).gameObject != null){      
					
					Destroy(transform.GetChild(2).gameObject,0.5f);
					}
				}
			
			}
		}
		
		
		
		void EnemiesBehaviour(){
			
			if (!IsFiring &&Time.time> nextFire ){
				
				nextFire = Time.time+currentFire;
				
				Vector3 forwardTransform = new Vector3(gameObject.transform.position.x,
                                                        gameObject.transform.position.y, 
				                                        gameObject.transform.position.z);
				if(Physics.Raycast(forwardTransform, gameObject.transform.forward,out hit, Mathf.Infinity)){
					if(hit.transform.tag=="Player"){
					}
				}
				// The ray only feeds this debug line; the health loss applies whether or not it
				// hit.
				Debug.DrawLine(forwardTransform, hit.point, Color.red);
				GameManager.health-=1f;
				
			}
		}
}
