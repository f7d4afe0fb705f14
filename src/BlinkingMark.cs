/*
 * Makes the object pulse by growing its x and z scale, then reversing that growth every half
 * second of play.
 */
using UnityEngine;

public class BlinkingMark : MonoBehaviour {
	float timer;
	float timerMax = 0.5f; 
	float scaling=0.1f;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		    this.transform.localScale =   this.transform.localScale + new Vector3 (scaling*Time.deltaTime, 0, scaling*Time.deltaTime);    
			
			if(timer > timerMax){
				// Half a second at 0.1 per second adds about 0.05, so the flipped sign takes the
				// same amount back off.
				scaling = scaling * -1;
				timer = 0;
			}
	}
}
