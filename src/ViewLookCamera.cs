/*
 * Drives a scripted camera tour: each step moves the camera onto one of the targets, waits, then
 * advances the static step counter and raises static flags that the text scripts poll to show and
 * hide their lines. Update runs every frame and starts the current step's coroutine each time; the
 * waitStart flag lets only one of them wait while the rest exit at once. After the last step the
 * second camera is switched on and this one off.
 */
using UnityEngine;
using System.Collections;

public class ViewLookCamera : MonoBehaviour {
	public GameObject OnSecondCamera;
	public GameObject spawnFire;
	public GameObject[] targets;
	/// <summary>
	/// Step index into targets; steps 0 to 6 are handled, so targets needs at least seven entries,
	/// and 7 ends the tour with no branch taken.
	/// </summary>
	public static int number;
	public static bool endFirstConverstion;
	public static bool endSecondConverstion;
	public static bool endThirdConverstion;
	bool waitStart;
	float waitTime=3;
	/// <summary>
	/// The step and the conversation flags are cleared here, as they are static.
	/// </summary>
	void Start () {
		number = 0;
		endFirstConverstion = false;
		endSecondConverstion = false;
		endThirdConverstion = false;		
		waitStart = false;
		GameManager.game_Over = true;
	}
	
	void Update () {
		// Position and rotation are copied every frame, so the camera stays locked to the current
		// target even if that target moves.
		if (number == 0) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait1());
		} else if (number == 1) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait2());
		} else if (number == 2) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait3());
		} else if (number == 3) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait4());
		} else if (number == 4) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait5());
		} else if (number == 5) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (SpawnFire());
		} else if (number == 6) {
			transform.position = targets [number].transform.position;
			transform.rotation = targets [number].transform.rotation;
			StartCoroutine (wait7());
		} 

	}
	
	IEnumerator wait1(){
		if (!waitStart) {
			waitStart=true;
			// The first step lasts 3 + 4.5 = 7.5 seconds before the first conversation is marked
			// over.
			yield return new WaitForSeconds(waitTime + 4.5f);
			
			waitStart = false;
			endFirstConverstion = true;
			number=1;
		}
	}
	IEnumerator wait2(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime + 5f);
			
			waitStart = false;
			endSecondConverstion = true;
			number=2;
		}
	}
	IEnumerator wait3(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime);
			
			waitStart = false;
			number = 3;
		}
	}
	IEnumerator wait4(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime);
			
			waitStart = false;
			number=4;
		}
	}
	IEnumerator wait5(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime);
			
			waitStart = false;
			number=5;
		}
	}
	IEnumerator wait6(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime + 1f);
			
			waitStart = false;
			number=6;
		}
	}
	IEnumerator wait7(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime);
			
			
			number=7;
			waitStart = false;
			endThirdConverstion = true;
			OnSecondCamera.SetActive(true);
			gameObject.SetActive(false);
			
		}
	}
	IEnumerator SpawnFire(){
		if (!waitStart) {
			waitStart=true;
			yield return new WaitForSeconds(waitTime + 0.5f);
			waitStart = false;
			// waitStart is cleared and wait6 started in the same frame; wait6 sets it again before
			// its first yield, so the SpawnFire calls Update keeps making at step 5 do nothing.
			spawnFire.SetActive(true);
			StartCoroutine(wait6());
		}
	}
}
