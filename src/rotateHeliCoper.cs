/*
 * Spins the object about its y axis: one full 360-degree turn on the first frame, then 1000
 * degrees per second.
 */
using UnityEngine;

public class rotateHeliCoper : MonoBehaviour {
	
	float rotationleft = 360;
	float rotationspeed = 1000;
	
	void Update () 
	{
		float rotationAmount = rotationspeed * Time.deltaTime;
		if(rotationleft < 360){
			rotationleft -= rotationAmount;	
		}else{
			rotationAmount = rotationleft;
			rotationleft = 0;
		}
		transform.Rotate(0,rotationAmount,0);
	}
}
