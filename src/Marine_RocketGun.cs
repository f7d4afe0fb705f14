/*
 * Drives a squatting rocket enemy's animation by the public rocketFireOccur flag: while it is
 * false the fire animation is played every frame, and once it is true the enemy turns toward the
 * Player-tagged object and plays the ready animation one time.
 */
using UnityEngine;

public class Marine_RocketGun : MonoBehaviour {

	private GameObject target;
	public float rotationSpeed = 3f;
	public bool rocketFireOccur;
	private bool anim;
	
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
		rocketFireOccur=false;
		anim=false;
	}
	
	// Update is called once per frame
	void Update () {
		// rocketFireOccur is only set false in this script, so the turning branch runs only after
		// something else sets it true.
		if(!rocketFireOccur){
			
			Debug.Log("Fire Animation Play Occur");
			gameObject.animation.Stop("MRG_FireReady_squat");
			gameObject.animation.Play("MRG_Fire_squat");
		}
		else{
			Vector3 lookDir = target.transform.position - transform.position;
			transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime); 
			if(!anim){
			anim=true;
			animation.wrapMode  =WrapMode.Once;
			animation.Play("MRG_FireReady_squat");
			}
		}
	}
}
