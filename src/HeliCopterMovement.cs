/*
 * Patrols a helicopter through four waypoints that are chosen per mission. SelectMission minus one
 * indexes initialPos and each target array, so mission 1 uses element 0. Start places the
 * helicopter at that mission's start pose and plays its audio when Music is 0. Each frame, unless
 * fireStopHeli or holdHeliCoper is set, it turns toward the current waypoint and flies along its
 * facing. Once within one unit it advances number from 1 through 4 and then back to 1.
 */
using UnityEngine;
using System.Collections;

public class HeliCopterMovement : MonoBehaviour {
	float number;
	public GameObject[] initialPos;
	private float rotationSpeed = 0.5f;
	public float moveSpeed=1;
	public Transform[] target1;
	public Transform[] target2;
	public Transform[] target3;
	public Transform[] target4;
	public static bool once=false;
	public AudioClip heliMovementClip;
	// Use this for initialization
	void Start () {
		number = 1;
		if(PlayerPrefs.GetInt("Music") == 0){

			audio.Play();
		}
		// SelectMission must be between 1 and the array length, or this indexing throws.
		transform.position = initialPos [PlayerPrefs.GetInt ("SelectMission")-1].transform.position;
		transform.rotation = initialPos [PlayerPrefs.GetInt ("SelectMission")-1].transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		// While fireStopHeli stays true, each frame starts another wait1. The earliest one clears
		// the flag three seconds after it was set.
		if(GameManager.fireStopHeli){
			StartCoroutine("wait1");
		}
		if(!GameManager.fireStopHeli && !GameManager.holdHeliCoper){
				if(number==1){
					float distance = (target1[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position).magnitude;
					if ( distance >  1)
					{
						Vector3 target = target1[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position;
						
						 // Slerping by 0.5*deltaTime turns only part way each frame. Movement
						 // follows transform.forward rather than the target direction, so the
						 // helicopter flies curved paths onto each waypoint.
						 transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
						
					}
					
					if(distance < 1){
						number = 2;
					}
				}else if(number==2){
					float distance = (target2[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position).magnitude;
					if ( distance >1  )
					{
						Vector3 target = target2[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position;
						 transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
						
					

				}
					if(distance<1){
						number =3 ;
					}
					
				}else if(number==3 ){
						float distance = (target3[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position).magnitude;
					if ( distance > 1 )
					{
						 Vector3 target = target3[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position;
					
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
					
					
				}
				if(distance < 1){
					number =4 ;
					
				}					
				}else if(number==4 ){
				float distance = (target4[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position).magnitude;
				if ( distance > 1 )
				{
					 Vector3 target = target4[PlayerPrefs.GetInt("SelectMission")-1].position - this.transform.position;
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
					transform.position += transform.forward * moveSpeed * Time.deltaTime;
				}
				if(distance<1){
					// Going back to stage 1 makes the four-waypoint patrol repeat for as long as
					// the flags allow it.
					number = 1;
						
					}
				
			}
		}
	}
	IEnumerator  wait1 () {	
		yield return new WaitForSeconds (3);
		GameManager.fireStopHeli = false;
	}
}
