using UnityEngine;

/// <summary>
/// Steers a fired projectile toward target once activateTime has passed and detonates it within
/// safeDistance. Weapon.Fire fills in the hidden fields.
/// </summary>
public class MissileGuidance : MonoBehaviour {
	public float activateTime = 2;		//guidance delay in seconds
	public float maxAngle = 10;			//rotate speed of the missile
	public float speed = 2500;			//speed of the missile
	public float maxSpeed = 5500;		//Maximum speed of the missile
	public float speedFactor = 750;		//How acceleration does the missile speed up
	public float safeDistance = 5;		//Threshold of distance to detonate the missile
	
	
	[HideInInspector]
	public GameObject target;		//the target to follow
	[HideInInspector]
	public Transform owner;			//the transform of the shooter
	[HideInInspector]
	public string[] enemyTags;		//tags of targets
	
	public Texture2D lockedTexture;		//GUI texture when locked a target
	[HideInInspector]
	public bool lockTarget;				//use auto-lock function
	[HideInInspector]
	public float lockDistance;			//maximum distance of the auto-lock function
	
	
	private bool selfLocated = false;
	private float startTime;

	void Start(){
		startTime = Time.time;
	}
	
	void Update(){
		// Guidance waits activateTime seconds, so the missile first flies straight off the
		// launcher.
		if(Time.time > startTime + activateTime)
			Guide();
	}
	
	void FixedUpdate(){
		// Speed is scaled by the step length, so 2500 × 0.02 s gives 50 units per second.
		rigidbody.velocity = transform.forward * speed * Time.fixedDeltaTime;
		//Should not detonate the owner
		if(target && Vector3.Distance(transform.position,target.transform.position) < safeDistance && GetComponent<Explosive>())
			GetComponent<Explosive>().Detonate();
		// Speed climbs by speedFactor per second until it reaches maxSpeed. From 2500 to 5500 at
		// 750 takes four seconds.
		if(speed < maxSpeed) 
			speed += speedFactor * Time.fixedDeltaTime;
	}
	
	void Guide(){
		//if the target exists or not (blow up when target destroyed to give the player a signal)
		if(target){
			//change the rotation of the missile towards the target
			Quaternion desiredRotation = Quaternion.LookRotation(target.transform.position - transform.position);
			// The slerp fraction is maxAngle × deltaTime, not degrees. At 60 fps a value of 10
			// closes about a sixth of the gap each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, desiredRotation, maxAngle * Time.deltaTime);
			
		}else if(lockTarget){		//or auto-locking
			foreach(string enemy in enemyTags){
				target = GameObject.FindGameObjectWithTag(enemy);
				//If the target found, stop finding
				if(target){
					// Only a target the missile found by itself shows the lock texture.
					selfLocated = true;
					break;
				}
			}
		}
	}
	
	//GUI indicator for locking status
	void OnGUI(){
		if(target && selfLocated && lockedTexture && 
			Vector3.Dot(owner.forward, target.transform.position - owner.position) > 0){		//just in front of the owner
			Vector3 namePos = Camera.main.camera.WorldToScreenPoint(target.transform.position);
			Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);		//screen rect
			if(screenRect.Contains(namePos)){
				float dis = Vector3.Distance(owner.position, target.transform.position);
				if(dis > lockDistance)
					dis = lockDistance;
				// With distance clamped, size runs from 0.55 at zero distance down to 0.1 at
				// lockDistance or beyond.
				float size = (lockDistance - dis) / (lockDistance * 2) * 0.9f + 0.1f;
				// Screen points count y from the bottom and GUI counts it from the top, hence
				// Screen.height minus y.
				GUI.DrawTexture(new Rect(namePos.x - lockedTexture.width*size/2, Screen.height-namePos.y - lockedTexture.height*size/2, lockedTexture.width*size, lockedTexture.height*size), lockedTexture);
			}
		}
	}
}
