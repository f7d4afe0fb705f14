/*
 * Moves a parachuting enemy toward the target1 point while it turns to face the Player-tagged
 * object. Within 0.5 units it plays the firing animation and runs EnemiesBehaviour, which every
 * currentFire seconds spawns blood and takes 1 from GameManager.health. On the first frame at the
 * point, or on touching a collider tagged Ground or Water, it removes its rigidbody and schedules
 * child objects for destruction after half a second.
 */
using UnityEngine;

public class Marine_Parashute : MonoBehaviour {

		public float rotationSpeed = 3f;
		public float moveSpeed = 10f;
		private float nextFire = 0.01f;
		private float currentFire = 1.2f;
		
		public GameObject target1;
		public GameObject blood;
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
		
		// Distance to target1 decides between moving and firing; target only sets the facing.
		float distance = (target1.transform.position - transform.position).magnitude;
		Vector3 lookDir = target.transform.position - transform.position;
		transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime);
		if (distance>0.5f){
			// MoveTowards at twice moveSpeed stops exactly on target1 rather than passing it, so
			// the 0.5 threshold is always reached.
			transform.position = Vector3.MoveTowards(transform.position,target1.transform.position,moveSpeed*2.0f*Time.deltaTime);
		}
		else if(distance<=0.5f ){
			animation.Play("Fire_standing");
			EnemiesBehaviour();
			// OnEarth makes the rigidbody removal and child cleanup run once, even though this
			// branch runs on every frame after arrival.
			if(OnEarth == false){
				OnEarth = true;
				Destroy(rigidbody);
				int childs = transform.childCount;
				// The loop runs from the last child down to index 1: with 4 children it runs three
				// times, each time scheduling the child at index 2.
				for (int i=childs-1 ; i > 0; i--) { 
					if(transform.GetChild(childs-1).gameObject != null){      
					
					Destroy(transform.GetChild(2).gameObject,0.5f);
					}
				}
				
			}
			
			
		}
		Debug.Log("Distance :"+ distance);		
		}
		
		
		
		void OnCollisionEnter(Collision collision){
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
			
			// With currentFire 1.2, a shot at time 5 blocks the next one until after 6.2.
			if (!IsFiring &&Time.time> nextFire ){
				
				nextFire = Time.time+currentFire;
				
				Vector3 forwardTransform = new Vector3(gameObject.transform.position.x,
                                                        gameObject.transform.position.y, 
				                                        gameObject.transform.position.z);
				// The raycast result only feeds the debug line below; blood and damage apply
				// whether or not the ray hits.
				if(Physics.Raycast(forwardTransform, gameObject.transform.forward,out hit, Mathf.Infinity)){
					if(hit.transform.tag=="Player"){
					}
				}
				Instantiate(blood,new Vector3(0.5f,0.5f,0f),Quaternion.identity);
				Debug.DrawLine(forwardTransform, hit.point, Color.red);
				GameManager.health-=1f;
				
			}
		}
}
