using UnityEngine;
using System.Collections;

/// <summary>
/// One weapon on the player or on an enemy. Fire casts rays or launches prefabs, and Update drives
/// zoom, lock, recoil and the slider animation.
/// </summary>
public class Weapon : MonoBehaviour {
	public enum WeaponType {Pistol, Rifle, Shotgun, GatlingGun, GrenadeLauncher, MissileLauncher};
	public enum AmmoType {Raycast, Projectile};
	public WeaponType weaponType;		//the types which are commonly used
	public AmmoType ammoType;			//the types of the ammuniton
	public int Damage = 50;				//damge of the bullet
	public int Force = 10;				//the force applied on the target when hit
	public int launchForce = 50;		//the force of the ammo projectiles
	public float errorLimit = 0.5f;		//increased inaccuracy of rifle
	public float recoilSpeed = 1;		//mimic weapon recoil
	private float initRecoilSpeed = 0.2f;	//initial recoil speed
	public float recoilVertical = 0.1f;		//the vertical offset of head when weapon recoils
	public float sliderDis = 0.2f;			//default reload speed of the reloadable part
	public float sliderSpeed = 1;			//default reload speed of the reloadble part
	private float initSliderSpeed = 0.49f;	//initialize reload speed to avoid jerk at start
	private int bulletsIn1Shot = 1;	//Shotgun
	public float FireRate = 0.05f;	//Firerate of Rifle
	public bool recoil = true;		//choose to recoil or not
	private float initFOV = 60;
	
	public GameObject BulletPrefab;				//the standard bullet
	public GameObject BulletSpawnPoint;			//spawn position of the projectiles
	public GameObject MuzzleFlashPrefab;		//GameObject of muzzle flash
	public GameObject MovableModel;				//reloadable part of the weapon
	public GameObject Head;						//the pitching part
	
	public float disperse;						//the inaccuracy of rifle's shooting direction
	
	
	public Texture2D crosshairTexture;		//crosshair texture when aiming
	public Texture2D lockedTexture;			//crosshairtexture when locking a target
	
	private Vector3 reloadOffset;			//the offset position holder of movable part
	private Vector3 reloadOffsetWorld;		//reload offset position in the world space
	private Vector3 newPos;					//reloaded position of the movable part
	private Vector3 newDir;					//normal direction of the weapon
	private Vector3 newDirCam;				//new direction of the weapon when recoiling
	private Vector3 newPosMovable;			//new position of movable part after applying offset

	public float sliderTorque;				//torque for reverse rotation to mimic characteristics of the weapon
	private float currentTorque;			//a floating torque value holder
	private float refVel;					//smoothdamp referenece value
	
	private RaycastHit hit;						//hit property of the raycast bullet
	private GameObject flash;					//muzzle flash gameobject holder
	private AudioSource audioSource;			//the holding audio source of this weapon
	public AudioClip[] ShootingSounds;			//shooting sound of this weapon
	
	private float FireTimeStamp;				//Time stamp to avoid overfire
	private bool automatic = false;				//Automatic or not
	public  bool zoomable;						//zoomable or not

	public  bool lockTarget;					//locking target or not
	public string[] enemyTags;					//the holding tags of targets

	private GameObject target;					//target for locking
	private Vector3 lockGuiNoise = Vector3.zero;	//a random position holder to mimic locked gui noise
	public float lockDistance = 400;				//locked distance
	private RaycastHit[] targets = new RaycastHit[10];	//array for recording hitting targets (only used on shotgun)
	
	
	public Marine_RocketGun roc_gun;
	public static bool weaponActivedStopFire;		// Check weapon fire is start - 검문소에서 발사 시 검문소 움직임 방해금지 RocketMan_Looking.cs
	public bool weaponActived;		// RocketMan_Looking.cs
	public Hit_Body hitted;
	public float weaponFireTime;	
	private Marine_Gatline gatline_gun;

	public static bool rocketHitted;

	void Start () {

		rocketHitted = false;
		weaponActivedStopFire = false;
		weaponActived = false;
		
		if(weaponType == WeaponType.Shotgun){
			// Ten pellets per shot matches the ten slots of targets, so hitCount never passes the
			// array length.
			bulletsIn1Shot = 10;
		}else{
			bulletsIn1Shot = 1;
		}
		audioSource = gameObject.AddComponent<AudioSource>();		//add an audio source to player
		initFOV = Camera.main.camera.fieldOfView;
		if(weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun)
			automatic = true;
		// Noises reschedules itself, so it runs for as long as the weapon lives.
		StartCoroutine("Noises");
	}

	IEnumerator wait()
	{
		// Set first so that Update does not start another wait on every frame while this one is
		// pending.
		roc_gun.rocketFireOccur = true;
		yield return new WaitForSeconds(weaponFireTime);
		// If the shooter was killed, the flag stays set and this weapon's timed firing stops.
		if(hitted.killed == false){
			// RocketMan_Looking reads weaponActived to turn the player's camera toward this
			// shooter.
			weaponActived = true;
			weaponActivedStopFire = true;
			StartCoroutine("BeforeLaunch");
		}
	}

	IEnumerator BeforeLaunch(){
		yield return new WaitForSeconds (0.5f);
		// Clearing the flag lets Update start the next cycle, so a live launcher fires every
		// weaponFireTime plus 0.5 seconds.
		roc_gun.rocketFireOccur = false;
		if(GameManager.game_Over == false){
			Fire();
		}
	}

	void Update(){
		
		if(ViewLookCamera.number == 5 && rocketHitted == false){
			// This flag is static and shared by all weapons. The first one updated fires, and the
			// rest skip it until a Start resets it.
			rocketHitted = true;
			Fire();
			Debug.Log("Rocket Launch :" + rocketHitted);
		}

		// Runs only while no cycle is pending. roc_gun must be assigned on every missile launcher.
		if(weaponType == WeaponType.MissileLauncher && roc_gun.rocketFireOccur == false){
			StartCoroutine(wait());
		}
		if(weaponType == WeaponType.GatlingGun){
			// Called every frame, but FireRate inside Fire limits the real shots.
			Fire();
		}
		if(zoomable){
			// Release is checked before hold, so the view returns on the frame the button is let
			// go. Zoom narrows the view by 20 degrees, e.g. 60 to 40.
			if(Input.GetMouseButtonUp(1))
				Camera.main.camera.fieldOfView = initFOV;
			else if(Input.GetMouseButton(1))
				Camera.main.camera.fieldOfView = initFOV - 20; 	//zoom in
		}
		if(lockTarget){
			LocateTarget();
		}
		if(recoil){
			RecoilRecovery();
		}
		if(sliderDis > 0 && MovableModel){		//if movable model exists and is reloadable
			Vector3 newPos = MovableModel.transform.parent.position;
			if(initSliderSpeed < sliderSpeed){
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);		//to world space
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
				// The start point is rebuilt from the current position each frame, so the slide
				// eases back rather than moving linearly.
				MovableModel.transform.position = Vector3.Lerp(newPosMovable, newPos, initSliderSpeed / sliderSpeed);
				initSliderSpeed += Time.deltaTime;
			}
		}
		if(currentTorque > 0 && MovableModel){		//if torque is added
			MovableModel.transform.Rotate(new Vector3(0,0,currentTorque));
			// The torque decays toward zero over roughly half a second.
			currentTorque = Mathf.SmoothDamp(currentTorque, 0, ref refVel, 0.5f);
		}
	}

	//The damage system is based on detecting using RAY CAST rather than "collider-collider collision"
	//For AK-47 - FIRING 1
	//Rifle - Rocket MAN
	//MissileLauncher - Big Red Monster
	//GatlingGun - Armored Dinosaur

	
	public void Fire (){
		if(Time.time > FireTimeStamp){
			// FireRate 0.05 allows at most 20 shots per second.
			FireTimeStamp = Time.time + FireRate;
			if(weaponType == WeaponType.Shotgun){
				// The shotgun always fires at full spread.
				disperse = errorLimit;
			}
		
			//Spawn point
			Vector3 spawnPosition;
			Quaternion spawnRotation;
			if(BulletSpawnPoint){
				spawnRotation = BulletSpawnPoint.transform.rotation;
				spawnPosition = BulletSpawnPoint.transform.position;
			}else{
				spawnPosition = transform.position;
				spawnRotation = transform.rotation;
			}
			if(ammoType == AmmoType.Raycast){
								
				//launch times of an ammo
				int hitCount = 0;
				for(int i=0; i<bulletsIn1Shot; i++){
				
					//calculate "disperse" ray - 조준하는 위치에 ray를 계산해서 발시키기 위해
					Vector3 randDisperse = new Vector3(
						Random.Range(-disperse, disperse),
						Random.Range(-disperse, disperse),
						Random.Range(-disperse, disperse)
						)/100;
					// Dividing by 100 keeps the offset small. A disperse of 0.5 shifts each axis
					// of the unit forward by up to 0.005.
					Vector3 dirDisperse = Head.transform.forward + randDisperse;
					
					//Ray Cast
					if(Physics.Raycast(Head.transform.position, dirDisperse, out hit)){
					
						// Debug - only if there are objects around,
						// "else" it will be too long for a distance
						//*IMPORTANT*
						Debug.DrawLine(transform.position, hit.point);
						
						//Shotgun targeting
						if(weaponType == WeaponType.Shotgun){
							targets[hitCount] = hit;
							hitCount++;
						}
						
						//if the target is equipped with health - BODY
						if(hit.transform.GetComponent<Health>())
							hit.transform.GetComponent<Health>().ReduceHealth(Damage);
						
						//if the target is a rigidbody, apply force on it - BODY
						if(hit.rigidbody){
							// The push goes along the weapon's forward, not along the dispersed
							// ray.
							Vector3 forceDir=new Vector3(Force*transform.forward.x, Force*transform.forward.y, Force*transform.forward.z);
							hit.rigidbody.AddForceAtPosition(forceDir, hit.point);
						}
						// GENERIC BULLET CONDITION (Sniper, Pistol, Shotgun) - BULLET PREFAB TO TARGET POINT
						if(BulletPrefab){
							GameObject bullet = (GameObject) Instantiate(BulletPrefab, spawnPosition, spawnRotation);
							// On a hit, the prefab must carry GenericBullet to receive the hit.
							bullet.GetComponent<GenericBullet>().target = hit;
							bullet.transform.parent = transform;
						}
					}else{
						if(BulletPrefab){
							GameObject bullet = (GameObject) Instantiate(BulletPrefab, spawnPosition, spawnRotation);
							// On a miss, the bullet is spawned with no target.
							bullet.transform.parent = transform;
						}
					}
				}
			}
			
			//Projectile, Rocket MAN, Red Big Monster, 
			if(ammoType == AmmoType.Projectile && BulletPrefab){
				GameObject bullet = (GameObject) Instantiate(BulletPrefab, spawnPosition, spawnRotation);
				// The impulse applies launchForce at once, so the projectile's mass decides its
				// launch speed.
				bullet.rigidbody.AddForce(bullet.transform.forward * launchForce, ForceMode.Impulse);
				//explosion ability
				if(bullet.GetComponent<Explosive>()){
					Explosive ex = bullet.GetComponent<Explosive>();
					// Explosive projectiles take their damage and force from the weapon.
					ex.damage = Damage;
					ex.force = Force;
				}
				//lock guidance
				if(bullet.GetComponent<MissileGuidance>()){
					MissileGuidance mg = bullet.GetComponent<MissileGuidance>();
					// The target may be null. The missile then searches enemyTags itself if
					// lockTarget is set.
					mg.target = target;
					mg.owner = transform;
					mg.enemyTags = enemyTags;
					mg.lockTarget = lockTarget;
					mg.lockDistance = lockDistance;
				}
			}
			//End of ammo types
			MovableEffect();				//animate movable part
			if(automatic){
				// Spread grows by 25 per second of frame time on each shot, capped at errorLimit.
				// At 60 fps that is about 0.42 per shot, so 0.5 is reached on the second shot.
				disperse += Time.deltaTime * 25;
				disperse = Mathf.Clamp(disperse, 0, errorLimit);
			}
			if(recoil){
				// Restarting at 0.2 makes RecoilRecovery run again for this shot.
				initRecoilSpeed = 0.2f;
				newDirCam = Head.transform.forward + new Vector3(0, recoilVertical/2, 0);
			}
			
			//play shooting sound - PROJECTILE SHOOTING SOUND
			if(ShootingSounds.Length > 0)
				audioSource.PlayOneShot(ShootingSounds[Random.Range(0, ShootingSounds.Length)]);
		}
	}
	
	IEnumerator Noises(){
		// The int overload of Random.Range excludes its maximum. The offset is 0–3 pixels across
		// and 0–1 up, and the wait is 0, 0.1 or 0.2 s.
		if(target)
			lockGuiNoise = new Vector3(Random.Range(0,4), Random.Range(0,2), Random.Range(0,2));
		yield return new WaitForSeconds(Random.Range(0,3)* 0.1f);
		StartCoroutine("Noises");
	}
	
	void OnGUI(){
		if(target && lockedTexture){
			//if the angle between two objects are smaller than 90, we can see the target in the current camera view
			if(Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0){
				Vector3 namePos = Camera.main.camera.WorldToScreenPoint(target.transform.position);
				Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);		//screen rect
				if(screenRect.Contains(namePos)){
					float dis = Vector3.Distance(transform.position, target.transform.position);
					if(dis > lockDistance)
						dis = lockDistance;
					// Same scaling as the missile marker: 0.55 at zero distance, 0.1 at
					// lockDistance or beyond.
					float size = (lockDistance - dis) / (lockDistance * 2) * 0.9f + 0.1f;
					namePos += lockGuiNoise;
					GUI.DrawTexture(new Rect(namePos.x - lockedTexture.width*size/2, Screen.height-namePos.y - lockedTexture.height*size/2, lockedTexture.width*size, lockedTexture.height*size), lockedTexture);
				}else{
					// A target that leaves the screen or goes behind the weapon drops the lock.
					target = null;
				}
			}else{
				target = null;
			}
		}
	}
	
	void LocateTarget(){
		// Locking target, within a distance - for detecting all enemy tags
		if(!target && Physics.Raycast(Head.transform.position, Head.transform.forward, out hit, lockDistance)){
			foreach(string tagname in enemyTags){
				if(hit.transform.tag == tagname){
					target = hit.transform.gameObject;
					Debug.Log("Target Name: " + target.name);
					break;
				}
			}
		}
		
		//Right-mouse button to discard the current lock
		if(Input.GetMouseButtonDown(1)){
			// The right button also zooms, so pressing it both zooms and drops the lock.
			target = null;
		}
		
		
	}
	
	void MovableEffect(){
		if(MovableModel){
			if(sliderDis > 0){
				// Restarts the slider return in Update at 0.2 of sliderSpeed.
				initSliderSpeed = 0.2f;
				reloadOffset = new Vector3(0, 0, -sliderDis);		//movement direction
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);		//make offset from local loc to world
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;	//new reload loc
			}
			//Weapon torque (mimic auto-recharge on machine pistol)
			if(sliderTorque > 0){
				currentTorque = sliderTorque;
			}
		}
	}
	
	
	//weapon recoil
	void RecoilRecovery(){
		Vector3 newDir = transform.root.transform.forward;
		if (initRecoilSpeed < recoilSpeed){
			// The head is lifted by half of recoilVertical and eased back toward the root's
			// forward. Starting at 0.2 with recoilSpeed 1, this lasts 0.8 s.
			newDirCam = Head.transform.forward + new Vector3(0, recoilVertical/2, 0);
			Head.transform.forward = Vector3.Lerp(newDirCam, newDir, initRecoilSpeed / recoilSpeed);
			initRecoilSpeed += Time.deltaTime;
		}
	}
}
