using UnityEngine;

/// <summary>
/// The player's sniper gun. GameManager calls Shoot on every frame a finger is on the fire
/// button, and Zoom then ZoomAdjust from the zoom button.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public float FireRate = 0.5f;			//seconds between shots
	public AudioClip shotSound;
	private float[] zoomFieldOfViews = {30, 15};	//the scope's steps, in and further in
	private float nextFire;
	private float normalFieldOfView = 60;
	private int zoomStep;					//0 is the normal view

	public void Shoot () {
		if(Time.time < nextFire)
			return;
		nextFire = Time.time + FireRate;
		if(PlayerPrefs.GetInt("FX")==0){
			audio.PlayOneShot(shotSound);
		}
		// The shot goes where the camera looks.
		Transform aim = Camera.main.transform;
		RaycastHit hit;
		if(Physics.Raycast(aim.position, aim.forward, out hit)){
			Hit_Body body = hit.transform.GetComponent<Hit_Body>();
			if(body && !body.killed){
				body.killed = true;
				GameManager.score++;
				Health health = hit.transform.GetComponent<Health>();
				if(health)
					health.ReduceHealth(health.HP);
			}
		}
	}

	public void Zoom () {
		// The normal view is remembered as the scope opens.
		if(zoomStep == 0)
			normalFieldOfView = Camera.main.fieldOfView;
	}

	public void ZoomAdjust (int step) {
		// Past the last step the scope closes.
		zoomStep = (zoomStep + step) % (zoomFieldOfViews.Length + 1);
		Camera.main.fieldOfView = zoomStep == 0 ? normalFieldOfView : zoomFieldOfViews[zoomStep - 1];
	}
}
