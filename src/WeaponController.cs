/*
 * Mouse-wheel input steps through the weapons with wrap-around, enables only the selected one and
 * resets the camera's field of view to the value read at Start, which undoes any zoom.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	public GameObject[] weapons;
	private int index;
	private Camera cam;
	private float camFOV = 60;
	// Use this for initialization
	void Start () {
		index = 0;
		cam = Camera.main.camera;
		camFOV = cam.fieldOfView;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetAxis("Mouse ScrollWheel") < 0){
			// Scrolling down moves forward: with 3 weapons, index 2 wraps to 0.
			index = (index+1) % weapons.Length;
			activation(index);
			cam.fieldOfView = camFOV;
		}
		if(Input.GetAxis("Mouse ScrollWheel") > 0){
			// Index 0 wraps to the last weapon. Otherwise index-1 is never negative, so the modulo
			// leaves it unchanged.
			if(index != 0){
				index = (index-1) % weapons.Length;
			}else{
				index = weapons.Length-1;
			}
			activation(index);
			cam.fieldOfView = camFOV;
		}
	}
	
	void activation(int pos){
		for(int i=0; i<weapons.Length; i++){
			if(i != pos){
				weapons[i].SetActive(false);
			}else{
				weapons[i].SetActive(true);
			}
		}
	}
	
	public int GetIndex(){
		return index;
	}
}
