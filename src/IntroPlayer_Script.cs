/*
 * Scripts an intro character that plays Run while walking to target1. Within one unit it switches
 * to Talk and keeps turning to face target2. Separately, Start launches a coroutine that holds the
 * static playerTalking false for seven seconds and then sets it to true.
 */
using UnityEngine;
using System.Collections;

public class IntroPlayer_Script : MonoBehaviour {
	GameObject target;
	public Transform target1;
	public Transform target2;
	public float rotationSpeed = 3;
	public float moveSpeed=3;
	int number = 1;
	public static bool playerTalking;
	// Use this for initialization
	void Start () {
					StartCoroutine("wait");
	}
	
	// Update is called once per frame
	void Update () {

				if(number==1){
						float distance = (target1.position - this.transform.position).magnitude;
						if ( distance > 1.0F )
						{
							gameObject.animation.Play("Run");
								Vector3 target = target1.position - this.transform.position;
								// LookAt faces target1 at once, so the slerp that follows has
								// nothing left to turn.
								transform.LookAt (target1);
								transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
								transform.position += transform.forward * moveSpeed * Time.deltaTime;
				
						}
					
						if(distance<1){
							number=2;
					}
				}else if(number == 2){
				gameObject.animation.Play("Talk");
				Vector3 target = target2.position - this.transform.position;

				
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);

					}
	}
	IEnumerator  wait () {	
		playerTalking=false;
				yield return new WaitForSeconds (7);
				playerTalking=true;
	}


}
