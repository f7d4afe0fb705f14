/*
 * Counts time down and turns on up to three ParashuteMans in order, adding the starting interval
 * back after each one.
 */
using UnityEngine;

public class EnableParaMans : MonoBehaviour {

	public GameObject[] ParashuteMans;
	public float time;
	float timer;
	int counter;
	public bool callOnce;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!callOnce){ 
			timer=time;
						callOnce = true;
				}
		time-=Time.deltaTime; 
		// && binds tighter than ||. With time starting at 5, the first object appears near 3 and
		// time then goes to about 8.
		if(time<0  || time>=2 && time<=3)
		{
			if(counter<3){
				Debug.Log("Called  :"+ time);
				time=time+timer;
			ParashuteMans[counter].SetActive(true);
		
			counter++;
			}
		}
	}
}
