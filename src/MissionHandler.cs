/*
 * Every frame, activates only the scene object whose one-based position matches the saved
 * SelectMission value and deactivates all the others.
 */
using UnityEngine;

public class MissionHandler : MonoBehaviour {

	public GameObject[] scenes;
	
	
	void Update () {
	
	for(int i = 0; i < scenes.Length; i++){
			// Mission 1 maps to scenes[0]; a value of 0, or one past the array, leaves every scene
			// inactive.
			if((i+1) == PlayerPrefs.GetInt("SelectMission")){
				scenes[i].SetActive(true);
			}
			else{
				scenes[i].SetActive(false);
			}
		}
	}
}
