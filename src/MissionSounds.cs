/*
 * When the "Music" preference is 0, starts the attached audio and, for missions 1 to 4, adds one
 * helicopter clip picked at random.
 */
using UnityEngine;

public class MissionSounds : MonoBehaviour {
    public AudioClip helicopter01;
    public AudioClip helicopter02;
    public AudioClip helicopter03;               
        
    void Start () {
        // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2, one value for
        // each clip.
        int randomSounds = Random.Range(0,3);
        
        if(PlayerPrefs.GetInt("Music")==0){
            audio.Play();
            if(PlayerPrefs.GetInt("SelectMission") ==1 || PlayerPrefs.GetInt("SelectMission") == 2 || PlayerPrefs.GetInt("SelectMission") ==3 || PlayerPrefs.GetInt("SelectMission") == 4){
                if(randomSounds ==0)
                audio.PlayOneShot(helicopter01);
                
                if(randomSounds==1)
                 audio.PlayOneShot(helicopter02);
                 
                 if(randomSounds ==2)
                  audio.PlayOneShot(helicopter03);

           }
        }
    }
	
	
	void Update () {
	
	}
}
