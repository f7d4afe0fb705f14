/*
 * Plays a blast sound once when the "Music" preference is 0, then destroys its object after
 * dieTime seconds.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour {
	
	public float dieTime =10.0f;
	private float t;
	public AudioClip blastClip;  
	
	void Start () {
         if(PlayerPrefs.GetInt("Music")==0){
		 	audio.PlayOneShot(blastClip);
         }
		 Invoke("Kill",dieTime);
	}
	
	
	void Kill(){
		Destroy(gameObject);
	}
}
