/*
 * Runs a mission session through static flags that other scripts read. Start resets health, pause,
 * game over, completion and the helicopter hold. Update turns touches on two screen buttons into
 * shooting, enemy attack and a two-second helicopter hold. It ends the game when power runs out or
 * health drops below zero, and completes it once the enemy count reaches zero. OnGUI draws a HUD
 * laid out at 1024x768 and scaled to the screen, plus pause and mission-complete panels that
 * freeze Time.timeScale. The next mission is unlocked in PlayerPrefs before GamePlay reloads.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	Vector3 scale;
	/// <summary>
	/// All hard-coded GUI rects are in this 1024x768 reference space; OnGUI scales them to the real
	/// screen.
	/// </summary>
	float originalWidth = 1024f;
	float originalHeight = 768f;
	public static bool startGame;
	public static bool emeniesStartAttack;
	public static bool fireStopHeli;
	/// <summary>
	/// Keeps mission completion to a single coroutine start per scene.
	/// </summary>
	bool start;
	GunHanddle gunHanddle;
	public static int score;
	public static float position;
	public  static bool pause;
	public static bool game_Over;
	public static bool level_Complete;
	public static bool game_pause;
	/// <summary>
	/// Starts at 200 and is also the health bar's drawn width in reference pixels.
	/// </summary>
	public static float  health;
	public static bool powerEnded;
	public static bool holdHeliCoper;
	/// <summary>
	/// Index 0 is the released look and index 1 the pressed look.
	/// </summary>
	public Texture2D[] btn_Textures;
	public Texture2D[] btnHold_Textures;
	public GUITexture btn_GUITexture;
	public GUITexture btnHold_GUITexture;
	public Texture2D health_Bar;
	public Texture2D bgHealth;
	public GUIStyle zoomButton;
	public GUIStyle menuButton;
	public GUIStyle restartButton;
	public GUIStyle resumeButton;
	public GUIStyle nextButton;
	public GUIStyle pauseButton;
	public Texture bgGameOver;
	public Texture bgMissionComplete;
	public Texture bgPause;
	public GUIStyle enemiesStyle;
	public AudioClip playerDeathSound;
	public Texture scoreBar;

	// Use this for initialization
	void Start () {
		holdHeliCoper = false;
		powerEnded=false;
		start = true;
		startGame = true;
		fireStopHeli = false;
		emeniesStartAttack=false;
		pause=false;
		game_Over =false;
		level_Complete = false;
		game_pause= false;
		health = 200f;
		Application.targetFrameRate =60;
		score = 0;
		position = 3;
	}
	/// <summary>
	/// Awake runs before Start, so the GunHanddle reference and the ad requests are ready before
	/// the first Update.
	/// </summary>
	void Awake () {
		gunHanddle = GetComponent<GunHanddle>();
	GoogleMobileAdsDemoScript.RequestInterstitial();
		HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	// Update is called once per frame
	void Update () {

		if(powerEnded){
			// game_Over is set here directly, so the health < 0 branch below does not play the
			// death sound on this path.
			health=-1;
			game_Over=true;;
		}
		// EnemyCounter recounts Enemy-tagged objects each frame, so this fires once the last one
		// is gone.
		if(start && EnemyCounter.enemies==0){
			StopCoroutine("Kill");
			Debug.Log("Game_Complete");
			StartCoroutine("Game_Complete");
					start = false;
		}
		// The !game_Over check limits the death sound and interstitial to one time.
		if (health  < 0 && !game_Over) {
			PlayerDeathSound();
			game_Over=true;
			GoogleMobileAdsDemoScript.ShowInterstitial();
		}
		if (startGame) {

				if (Input.touchCount > 0) {
		if (Input.touchCount > 0)
			foreach (Touch   touch in Input.touches) {
			
			if (touch.phase == TouchPhase.Began) {
							if( btn_GUITexture.HitTest (touch.position) && !game_Over && !level_Complete && !game_pause){
								Debug.Log ("Touch Start ");
									btn_GUITexture.texture = btn_Textures [1];
					emeniesStartAttack=true;
					fireStopHeli=true;
					
				}
			}
			if (touch.phase == TouchPhase.Ended ) {
				if(!game_Over && !level_Complete && !game_pause){
										Debug.Log ("Touch Ended ");
										btn_GUITexture.texture = btn_Textures [0];
				}
			}
			// This check ignores the touch phase, so a finger held on the fire button calls Shoot
			// every frame.
			if( btn_GUITexture.HitTest (touch.position) && !game_Over && !level_Complete && !game_pause ){
						gunHanddle.Shoot();
	
			}
			if(touch.phase == TouchPhase.Began ){
				if( btnHold_GUITexture.HitTest (touch.position) && !game_Over && !level_Complete && !game_pause){
									btnHold_GUITexture.texture = btnHold_Textures [1];

								
								}
			}
				if (touch.phase == TouchPhase.Ended ) {
			if(!game_Over && !level_Complete && !game_pause){
									btnHold_GUITexture.texture = btnHold_Textures [0];	
			}
						}
				// Restarting the coroutine on each frame of contact keeps holdHeliCoper true until
				// two seconds after the last touch.
				if(btnHold_GUITexture.HitTest (touch.position) && !game_Over && !level_Complete && !game_pause ){
				StopCoroutine("waitHelCopter");
				StartCoroutine("waitHelCopter");
							}
				}
		}
	}
	}
	
	void OnGUI () {
				// originalWidth is a float, so the division is not truncated; a 1280-wide screen
				// gives 1.25.
				scale.x = Screen.width / originalWidth; // calculate hor scale
				scale.y = Screen.height / originalHeight; // calculate vert scale
				scale.z = 1;
				var svMat = GUI.matrix; // save current matrix
				// substitute matrix - only scale is altered from standard
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		if(startGame){

			if(!game_Over && !level_Complete && !game_pause){
								if(GUI.Button (new Rect(30, 600, 120, 140), "", zoomButton)){
					gunHanddle.Zoom();
					gunHanddle.ZoomAdjust(1);
					
				}

			}
			if(!game_Over && !level_Complete && !game_pause){
				if(GUI.Button(new Rect(900,75, 89, 100), "", pauseButton)){
					// A timeScale of 0 halts deltaTime-driven movement and WaitForSeconds; each
					// button on the pause panel sets it back to 1.
					Time.timeScale =0;
					game_pause=true;
					HZVideoAd.show();
					HZInterstitialAd.show();
				}
			}

			if(game_pause){
				// (1024-587)/2 = 218.5 and (768-476)/2 = 146 centre the 587x476 panel in reference
				// space.
				GUI.DrawTexture(new Rect((originalWidth-587)/2 ,(originalHeight-476)/2 ,587,476),bgPause);
				if(GUI.Button(new Rect(410, 280, 199, 68), "", resumeButton)){
					Time.timeScale =1;
					game_pause=false;
				}
				if(GUI.Button(new Rect(410, 380, 199, 68), "", restartButton)){
					Time.timeScale =1;
			Application.LoadLevel(Application.loadedLevel);
				}
				if(GUI.Button(new Rect(410, 480, 199, 68), "",menuButton)){
				GoogleMobileAdsDemoScript.chartboostAds = true;
					Application.LoadLevel("mainmenu");
					Time.timeScale =1;
				}
			}
			if(level_Complete ){

				GUI.DrawTexture(new Rect((originalWidth-587)/2 ,(originalHeight-476)/2 ,587,476),bgMissionComplete);

				if(GUI.Button(new Rect(410, 300, 199, 68), "", restartButton)){
					Time.timeScale =1;
			Application.LoadLevel(Application.loadedLevel);

				}
				// Next appears only below SelectMission 4. At 4 the menu button moves up to y 380.
				if(PlayerPrefs.GetInt("SelectMission") < 4){
					if(GUI.Button(new Rect(410, 400, 199, 68), "", nextButton)){
					Time.timeScale =1;
					Load_NextLevel();

					}
				}
				if(PlayerPrefs.GetInt("SelectMission") == 4){
					if(GUI.Button(new Rect(410, 380, 199, 68), "", menuButton)){
					GoogleMobileAdsDemoScript.chartboostAds = true;
						Application.LoadLevel("mainmenu");
						Time.timeScale =1;
					}
				}else{
					if(GUI.Button(new Rect(410, 500, 199, 68), "", menuButton)){
					GoogleMobileAdsDemoScript.chartboostAds = true;
						Application.LoadLevel("mainmenu");
						Time.timeScale =1;
					}
				}

			}

			if(!game_pause && ! level_Complete && ! game_Over){
				GUI.DrawTexture(new Rect(2,77.5f, 205,61),bgHealth);
				// The bar width is health itself, so it starts at 200 and shrinks as damage lowers
				// health.
				GUI.DrawTexture(new Rect(8,77.5f, health,61),health_Bar);
			}
		}	
	if(startGame && !game_pause && !game_Over && ! level_Complete){
		GUI.DrawTexture(new Rect(20,170, 260,70),scoreBar);
		// Totalenemies is the enemy count EnemyCounter records on its first Update while startGame
		// is true.
		GUI.Label (new Rect(20, 180,100,100), "Enemy:"+(score) +"/"+ (EnemyCounter.Totalenemies), enemiesStyle);
		}
		GUI.matrix = svMat; // restore matrix
	}
	/// <summary>
	/// The one-second wait happens before timeScale is zeroed, so it still elapses normally.
	/// </summary>
	IEnumerator  Game_Complete () {	
		yield return new WaitForSeconds (1);
		level_Complete = true;
		Time.timeScale =0;
				Chartboost.CBBinding.showInterstitial();
	}
	/// <summary>
	/// SelectMission values 1 to 4 all call Un_Lock1; any other value does nothing.
	/// </summary>
	void Load_NextLevel () {	
		switch (PlayerPrefs.GetInt ("SelectMission")) {
		case 1:
			Un_Lock1();
			break;
		case 2:
			Un_Lock1();
			break;
		case 3:
			Un_Lock1();
			break;
		case 4:
			Un_Lock1();
			break;
				
		}
	
	}

	/// <summary>
	/// Finds i equal to SelectMission, stores i+1 and sets Mission(i+1) to 1. For example, mission
	/// 2 becomes SelectMission 3 with Mission3=1. The break keeps the next iteration from matching
	/// the value just written.
	/// </summary>
	void Un_Lock1 () {
		for (int i = 1; i <=4; i++) {
			if(PlayerPrefs.GetInt("SelectMission")== i){
				PlayerPrefs.SetInt("SelectMission",i+1);
				PlayerPrefs.SetInt("Mission"+ (i+1),1);

				Debug.Log(" Saved Previous Next Mission Open :"+ (i+1));
				Application.LoadLevel("GamePlay");
				break;
			}
			
			
		}

		
	}
		


	void PlayerDeathSound () {
		// A value of 0 for FX means effects are on, the same convention used for Music.
		if(PlayerPrefs.GetInt("FX")==0){
			audio.PlayOneShot(playerDeathSound);


		}

	}
	/// <summary>
	/// HeliCopterMovement reads holdHeliCoper and suspends its patrol while it is true.
	/// </summary>
	IEnumerator  waitHelCopter () {	
		holdHeliCoper = true;
		yield return new WaitForSeconds (2);
		holdHeliCoper = false;
	}
}
