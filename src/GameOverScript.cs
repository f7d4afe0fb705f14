/*
 * Draws the game-over panel, scaled from 1024x768 like the main HUD, while GameManager.game_Over
 * and PlayerFallen_Script.playerDied are both true. Its buttons reload the current scene or open
 * the main menu, and both reset timeScale to 1.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

	Vector3 scale;
	float originalWidth = 1024f;
	float originalHeight = 768f;
	public GUIStyle menuButton;
	public GUIStyle restartButton;
	public Texture bgGameOver;
	void OnGUI () {
		scale.x = Screen.width / originalWidth; // calculate hor scale
		scale.y = Screen.height / originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		// Both flags are required, so game_Over being set alone shows nothing here.
		if(GameManager.game_Over && PlayerFallen_Script.playerDied){
			GUI.DrawTexture(new Rect((originalWidth-587)/2 ,(originalHeight-476)/2 ,587,476),bgGameOver);
			
			
			
			if(GUI.Button(new Rect(410, 330, 199, 68), "", restartButton)){
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale =1;
			}
			if(GUI.Button(new Rect(410, 430, 199, 68), "",menuButton)){
				GoogleMobileAdsDemoScript.chartboostAds = true;
				Application.LoadLevel("mainmenu");
				Time.timeScale =1;
			}
			
			
			
		}

		GUI.matrix = svMat; // restore matrix
	}
}
