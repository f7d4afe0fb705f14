using UnityEngine;
using System.Collections;

public class LoadMainMenu : MonoBehaviour {
	Vector3 scale;
	float originalWidth = 1024f;
	float originalHeight = 768f;
	public static bool isClicked;
	public GUIStyle skipButton;
	// Use this for initialization
	void Start () {
		isClicked = false;
	}
	
	// Update is called once per frame
	void Update () {
			// This is called every frame the third conversation has ended, but isClicked lets only
			// the first call start the wait.
			if(ViewLookCamera.endThirdConverstion){
			StartCoroutine("LoadMenu");
		}
	}
	/// <summary>
	/// After the first call it waits 20 s before loading the main menu. isClicked is static, so
	/// Start clears it for each load of the scene.
	/// </summary>
	IEnumerator  LoadMenu () {	
		if(!isClicked){
					isClicked=true;
					yield return new WaitForSeconds (20);	
						
							Application.LoadLevel ("mainmenu");
						
		}
	}
	void OnGUI () {
				scale.x = Screen.width / originalWidth; // calculate hor scale
				scale.y = Screen.height / originalHeight; // calculate vert scale
				scale.z = 1;
				var svMat = GUI.matrix; // save current matrix
				// substitute matrix - only scale is altered from standard
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
				// Skip loads the menu at once, without the timer.
				if(GUI.Button(new Rect(originalWidth-250, 80, 199, 68), "", skipButton)){
						Application.LoadLevel ("mainmenu");
					}

				GUI.matrix = svMat; // restore matrix
		}
}
