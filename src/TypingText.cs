using UnityEngine;
using System.Collections;

public class TypingText : MonoBehaviour {
	public float letterPause = 0.05f;
	public AudioClip sound;
	public GUIStyle styles;
	private Vector3 scale;
	bool isCalled;
	//we need to store the original 
	//width and height from which the GUI was created:
	float originalWidth = 1024f;
	float originalHeight = 768f;
	
	
	string message=
		"We need to get on\n" +
		"the helicopter and\n"+
			"snip them out.\n" +
				"Lets Go!";
	
	string currentWord = string.Empty;
	private void Start(){
	}
	private void Update(){
		// Typing waits for the player talking flag, and isCalled keeps it to one run.
		if(IntroPlayer_Script.playerTalking)
		{
			if(!isCalled)
			{
				isCalled=true;
				StartCoroutine(TypeText());
			}
		}
	}
	
	IEnumerator  TypeText () {
		
		foreach (char letter in message.ToCharArray()) {
			
			
			currentWord += letter;
			
			// The click depends only on a clip being set, not on the Music preference.
			if (sound)
			{
				audio.PlayOneShot(sound);
			}
			// Each letter waits one frame plus letterPause, about 0.05 s by default.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
		
	}
	
	
	void OnGUI()
	{

		// This scales from the 1024x768 layout in the same way as the other dialogue scripts.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1; 
		
		var svMat = GUI.matrix;
		// save current matrix
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
		// substitute matrix - only this handling is needed
		
		
		GUI.Label(new Rect(590,450,200,30),currentWord,styles);
		
		
		// restore matrix before returning 
		GUI.matrix = svMat; 
	}

}
