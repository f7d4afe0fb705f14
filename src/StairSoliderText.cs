/*
 * Types a two-line alarm message one letter at a time once ViewLookCamera ends its first
 * conversation, and draws it until the second conversation ends. Update starts the typing
 * coroutine only once, the coroutine grows currentWord, and OnGUI draws whatever has been typed so
 * far.
 */
using UnityEngine;
using System.Collections;

public class StairSoliderText : MonoBehaviour {
	
	public float letterPause = 0.2f;

	public AudioClip sound;
	public GUIStyle styles;
	private Vector3 scale;
	bool isCalled;
	float originalWidth = 1024f;
	float originalHeight = 768f;
	string message=
		"OH MY GoD, enemy is right on us.\n" +
			"they are killing our soldiers.";



	string currentWord = string.Empty;
	private void Start(){
	}
	private void Update(){
		if(ViewLookCamera.endFirstConverstion && !isCalled)
		{
			isCalled=true;
			StartCoroutine(TypeText());
		
		}
		
	}
	
	IEnumerator  TypeText () {
		
		foreach (char letter in message.ToCharArray()) {
			
			currentWord += letter;
			
			if (PlayerPrefs.GetInt ("Music") == 0)
			{
				audio.PlayOneShot(sound);
			}
			yield return 0;
			// Each letter waits one frame and then letterPause, so the 63 characters take a little
			// over 12.6 seconds at 0.2.
			yield return new WaitForSeconds (letterPause);
		}
		
	}
	
	
	void OnGUI()
	{
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1; 
		
		var svMat = GUI.matrix;
		// save current matrix
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
		// substitute matrix - only this handling is needed

		if(!ViewLookCamera.endSecondConverstion)
		{
			GUI.Label(new Rect(250,250,200,30),currentWord,styles);
		}
		// restore matrix before returning 
		GUI.matrix = svMat; 
	}

}
