/*
 * Walks a menu-scene enemy around a loop of three waypoints. Update steers it toward the current
 * waypoint. On arrival it starts a coroutine that plays a firing pose facing the Player-tagged
 * object, waits four seconds and then selects the next waypoint. The integer number is the only
 * state Update and the coroutines share, and it cycles 1, 2, 3 and back to 1. Firing here is
 * animation only, and no health is changed.
 */
using UnityEngine;
using System.Collections;

public class Inro_Menu_EnemyRun : MonoBehaviour {
private GameObject target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public float rotationSpeed = 3f;
	public float nextFire= 0.01f;
	public float currentFire = 1.5f;
	private float next= 0.01f;
	private float current =0.8f;
	public float moveSpeed = 1f;

	/// <summary>
	/// Index of the waypoint being walked to. Only the coroutines change it, so the enemy stays at
	/// a reached waypoint until that coroutine's wait ends.
	/// </summary>
	int number = 1;

void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (number == 1){
			float distance = (target1.position - transform.position).magnitude;
			if (distance > 1){
				gameObject.animation.Play("Run");	
				Vector3 velocity = target1.position - transform.position;
				transform.LookAt(target1);
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				// Movement follows transform.forward as set by LookAt and the Slerp, at moveSpeed
				// units per second whatever the frame rate.
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;
				
			}
			// A distance of exactly 1 meets neither test, so nothing happens that frame.
			if (distance <1){
				StartCoroutine("wait1");
				
			}

		}
		else if (number == 2){
			float distance = (target2.position - transform.position).magnitude;
			if (distance > 1){
				gameObject.animation.Play("Run");	
				Vector3 velocity = target2.position - transform.position;
				transform.LookAt(target2);
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;
				
			}
			if (distance <1){
				StartCoroutine("wait2");
				
			}
			
			
			
			
		}
		else if (number == 3){
			float distance = (target3.position - transform.position).magnitude;
			if (distance > 1){
				gameObject.animation.Play("Run");	
				Vector3 velocity = target3.position - transform.position;
				transform.LookAt(target3);
				transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				transform.position += transform.forward * moveSpeed  * Time.deltaTime;
				
			}
			if (distance <1){
				StartCoroutine("wait3");

			

			}
}
		
}
	void EnemiesBehaviour(){
		
			// Throttles the pose. With currentFire 1.5, a call at Time.time 10 sets nextFire to
			// 11.5, and later calls before then do nothing.
			if (Time.time>nextFire){
				nextFire=Time.time + currentFire;
				Vector3 velocity = target.transform.position - transform.position;
					transform.LookAt(target.transform);
					transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
				gameObject.animation.Stop("Run");
				gameObject.animation.Play("Fire_standing");
			}
		}
	IEnumerator wait1(){
				EnemiesBehaviour();
		yield return new WaitForSeconds(4f);

		number = 2;
	}
	IEnumerator wait2(){
		EnemiesBehaviour();
		yield return new WaitForSeconds(4f);
		
		number = 3;
	}
	IEnumerator wait3(){
		EnemiesBehaviour();
		yield return new WaitForSeconds(4f);
		
		number = 1;
	}
}
