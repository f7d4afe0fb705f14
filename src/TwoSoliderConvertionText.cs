/*
 * Types a short emergency report letter by letter from the first frame and shows it until
 * ViewLookCamera ends its first conversation. Update starts the coroutine on its first call, the
 * coroutine appends to currentWord, and OnGUI draws the text through a matrix scaled from a 1024
 * by 768 layout.
 */
using UnityEngine;
using System.Collections;

public class TwoSoliderConvertionText : MonoBehaviour {

	public float letterPause = 0.2f;
	public AudioClip sound;
	public GUIStyle styles;
	private Vector3 scale;
	bool isCalled;
	float originalWidth = 1024f;
	float originalHeight = 768f;
	
	string message=
		"Sir We have an emergency,\n" +
		"Enemy is ABout to attack.";
	
	string currentWord = string.Empty;
	private void Start(){
	}
	private void Update(){
		Debug.Log("Start Texting");
		if(!isCalled)
		{
			isCalled=true;
			StartCoroutine(TypeText());
			
		}
		
	}
	
	IEnumerator  TypeText () {
		
		foreach (char letter in message.ToCharArray()) {
			
			
			currentWord += letter;
			
			if (sound && PlayerPrefs.GetInt ("Music") == 0)
			{
				audio.PlayOneShot(sound);
			}
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
		
	}
	
	
	void OnGUI()
	{
		// On a 2048 by 1536 screen the scale is 2, so the label placed at 280,350 is drawn at
		// 560,700 and twice as large.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1; 
		
		var svMat = GUI.matrix;
		// save current matrix
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
		// substitute matrix - only this handling is needed
		if(!ViewLookCamera.endFirstConverstion)
		{
			
			GUI.Label(new Rect(280,350,200,30),currentWord,styles);
		}
		// restore matrix before returning 
		GUI.matrix = svMat; 
	}

}
