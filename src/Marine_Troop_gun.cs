/*
 * Keeps a stationary machine-gunner turned toward the Player-tagged object. Once the static
 * GameManager.emeniesStartAttack flag is true, it fires on a cooldown, spawning the blood prefab
 * and taking one point from GameManager.health per shot.
 */
using UnityEngine;

public class Marine_Troop_gun : MonoBehaviour {
public GameObject blood;
private GameObject target;
private RaycastHit hit;
public float rotationSpeed = 3f;
public float nextFire= 0.01f;
public float currentFire = 1.2f;

void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	  Vector3 turn = (target.transform.position - transform.position);
	          transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(turn),rotationSpeed*Time.deltaTime);
	  if(GameManager.emeniesStartAttack){
	EnemiesBehaviour();
	gameObject.animation.Play("MG_TwoHhands_shooting_staying");
}
}

	void EnemiesBehaviour(){
		   if (Time.time>nextFire){
				  nextFire=Time.time + currentFire;
				 // The ray starts at a fixed world height of 1.8 above the gunner's x and z. Its
				 // result is used only for the debug line.
				 Vector3 HitTarget = new Vector3(gameObject.transform.position.x, 1.8f, gameObject.transform.position.z);
		          Physics.Raycast(HitTarget,gameObject.transform.forward,out hit, Mathf.Infinity);
				 Instantiate(blood,new Vector3(0.5f,0.5f,0f),Quaternion.identity );
                Debug.DrawLine(HitTarget,hit.point, Color.red);
				 GameManager.health--;
}
}
}
