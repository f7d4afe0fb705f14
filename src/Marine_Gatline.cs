/*
 * Turns an enemy toward the object tagged Player and, once every currentFire seconds, spawns the
 * blood effect and takes 20 from the shared GameManager.health; between shots it keeps turning and
 * plays the ready animation once.
 */
using UnityEngine;

public class Marine_Gatline : MonoBehaviour {
	private GameObject target;
	public float rotationSpeed = 3f;
	/// <summary>
	/// Time after which the next shot is allowed; starting near zero lets the first shot fire
	/// almost at once.
	/// </summary>
	public float nextFire = 0.01f;
	public float currentFire = 1.5f;	
	public bool rocketFireOccur;
	private bool anim;
	public GameObject blood;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
		rocketFireOccur=false;
		anim=false;
	}
	
	// Update is called once per frame
	void Update () {
		EnemiesBehaviour();
	}
	
	void EnemiesBehaviour(){
		if (Time.time> nextFire ){
			nextFire = Time.time+currentFire;
			Vector3 lookDir = target.transform.position - transform.position;
			transform.LookAt(target.transform);

			transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime); 
			// The blood effect is placed at a fixed world position, not at the target.
			Instantiate(blood,new Vector3(0.5f,0.5f,0f),Quaternion.identity);
			GameManager.health-=20f;
		}
		else{
			Vector3 lookDir = target.transform.position - transform.position;
			transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime); 
			// anim latches, so the ready animation starts only on the first frame spent between
			// shots.
			if(!anim){
			anim=true;
			animation.wrapMode  =WrapMode.Once;
			animation.Play("MRG_FireReady_standing");
			}
		}
	}
}
