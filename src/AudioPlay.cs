using UnityEngine;

public class AudioPlay : MonoBehaviour {
	public AudioClip missionBackground;
	bool playMusic;
	// Use this for initialization
	void Start () {
		playMusic = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Plays once, and only when the Music preference is 0; playMusic stops a replay every
		// frame.
		if(PlayerPrefs.GetInt("Music") == 0 && !playMusic){

			audio.Play();
			playMusic = true;
			Debug.Log("Yuppy");
		}
	}
}
