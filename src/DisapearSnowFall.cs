using UnityEngine;

public class DisapearSnowFall : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Snowfall shows only for mission 1 or below. Once inactive, Update stops running, so it
		// is not turned back on from here.
		if(PlayerPrefs.GetInt("SelectMission")>1){
			gameObject.SetActive(false);
		}
		else{
			gameObject.SetActive(true);
		}
	}
}
