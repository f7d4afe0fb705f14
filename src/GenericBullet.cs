using UnityEngine;

public class GenericBullet : MonoBehaviour {
	

	public RaycastHit target;			//Info about the hit position

	public GameObject bulletHoleDecal;	//Decal to show at collision point
	public float decalDistance = 0.1f;	//Distance between normal and collider, prevents lighting artifacts

	public int dieTime = 2;				//Kill game object after this time

	private float t;					//Holds the time
	
	//time is captured for cleanliness
	void Awake () {
		t = Time.time;
	}
	
	// Use this for initialization
	void Start () {
		
		//To Recognize if there is a hit
		if(target.transform){
			
			//create hole
			if(bulletHoleDecal)	//When there is no bullets hole, don't instantiate it
			{
				//Create the bullet hole
				GameObject hole = (GameObject)Instantiate(bulletHoleDecal,target.point + target.normal * decalDistance,Quaternion.LookRotation(target.normal));
				if(hole)
				{
				//Bind the hole to the object it hit.
				hole.transform.parent = target.transform;
				}
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//Die when time is up
		if(Time.time - t >= dieTime){
			Destroy(gameObject);
		}
	}
}
