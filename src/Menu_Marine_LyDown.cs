/*
 * Keeps a lying marine turned toward the Player-tagged object. It replays the lying fire animation
 * at half speed, restarting it at most once every currentFire seconds.
 */
using UnityEngine;

public class Menu_Marine_LyDown : MonoBehaviour {
private GameObject target;
public float rotationSpeed = 3f;
public float nextFire= 0.01f;
public float currentFire = 1.5f;
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
		// Halving the clip's speed makes it play for twice its authored length.
		animation["Fire_lying"].speed= 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 velocity = target.transform.position - transform.position;
		transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
		EnemiesBehaviour();
	}
	void EnemiesBehaviour(){
		
		if (Time.time>nextFire){
			nextFire=Time.time + currentFire;
			Vector3 velocity = target.transform.position - transform.position;
			transform.LookAt(target.transform);
			transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(velocity),rotationSpeed*Time.deltaTime);
			gameObject.animation.Play("Fire_lying");
		}
	}
}
