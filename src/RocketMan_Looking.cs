/*
 * Each frame reads the mission number stored under SelectMission, from 1 to 4, and checks that
 * mission's weapons. For any weapon whose weaponActived is set, it disables fpsScript and, unless
 * isLooking is true, turns this object toward the paired transform. Any other mission number does
 * nothing.
 */
using UnityEngine;

public class RocketMan_Looking : MonoBehaviour {

	public Weapon[] rocketManWeaponM1;
	public Transform[] rocketManM1;

	public Weapon[] rocketManWeaponM2;
	public Transform[] rocketManM2;

	public Weapon[] rocketManWeaponM3;
	public Transform[] rocketManM3;

	public Weapon[] rocketManWeaponM4;
	public Transform[] rocketManM4;

	public FPSInputController fpsScript;
	/// <summary>
	/// Static, so every instance and any other script share one flag, and Start clears it.
	/// </summary>
	public static bool isLooking;

	// Use this for initialization
	void Start () {
		isLooking = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("SelectMission") == 1){
			// Weapons and transforms are paired by index, so each weapon array needs at least as
			// many entries as its transform array.
			for(int i=0; i < rocketManM1.Length; i++){
				if(rocketManWeaponM1[i].weaponActived == true){
					fpsScript.enabled = false;
					// If several weapons are active, each LookAt replaces the last, so the highest
					// index wins.
					if(isLooking == false)
						transform.LookAt(rocketManM1[i]);
				}
			}
		}

		if(PlayerPrefs.GetInt("SelectMission") == 2){
			for(int i=0; i < rocketManM2.Length; i++){
				if(rocketManWeaponM2[i].weaponActived == true){
					fpsScript.enabled = false;
					if(isLooking == false)
						transform.LookAt(rocketManM2[i]);
				}
			}
		}

		if(PlayerPrefs.GetInt("SelectMission") == 3){
			for(int i=0; i < rocketManM3.Length; i++){
				if(rocketManWeaponM3[i].weaponActived == true){
					fpsScript.enabled = false;
					if(isLooking == false)
						transform.LookAt(rocketManM3[i]);
				}
			}
		}

		if(PlayerPrefs.GetInt("SelectMission") == 4){
			for(int i=0; i < rocketManM4.Length; i++){
				if(rocketManWeaponM4[i].weaponActived == true){
					fpsScript.enabled = false;
					if(isLooking == false)
						transform.LookAt(rocketManM4[i]);
				}
			}
		}



	}
}
