using UnityEngine;

public class Explosive : MonoBehaviour {
	
public AudioClip missileLaunch;

	void Start () {     
      once = false;
      if(PlayerPrefs.GetInt("Music")==0){
        audio.PlayOneShot(missileLaunch);
        }
      // The timer is scheduled whatever the detonation mode. CollisionBased can also go off
      // earlier on contact.
      Invoke("Detonate", lifeTime);
	
	}
	
	public float lifeTime = 3.0f;		//after this time, detonate
	
	public GameObject Effect;			//effect when golem is dead...fire, smoke, pieces...whatever
	
	[HideInInspector]
	public int force = 0;				//force of exploding
	
	[HideInInspector]
	public int damage = 0;				//amount of damage cause
	
	public float blastRadius;			//radius of explosion
	
	
	public enum Detonation				//Types of detonation
	{
		TimeBased,						//begin the timer
		CollisionBased,					//Triggered by a collision (onEnter)
		DetonatorBased					//All explosives begin counting the timer
	};
	
	public Detonation detonation;
	private bool once;

	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision col){
		if(detonation == Detonation.CollisionBased)
		Detonate();
	}
	
	public void Detonate(){
		
		Collider[] colliders = Physics.OverlapSphere(transform.position,blastRadius);
		foreach(Collider col in colliders){
			// Only Player-tagged colliders take damage and force.
			if(col.tag == "Player")		//only destoyable in scene
			{
				if(col.GetComponent<Health>())							//When GameObject has a Health script
				col.GetComponent<Health>().ReduceHealth(damage);		//Give damage to object
				
				
				if(col.rigidbody)										//if it has a rigidbody, give it force
				col.rigidbody.AddExplosionForce(force,transform.position,blastRadius,1.0f,ForceMode.Impulse);
				
				
				// Hitting the player also sets GameManager.powerEnded and
				// RocketMan_Looking.isLooking.
				GameManager.powerEnded = true;
        RocketMan_Looking.isLooking = true;
			}
		}
		
		
		if(Effect)														//When there is an effect, make it
		Instantiate(Effect,transform.position,Quaternion.identity);		//Create Effect
		Destroy(this.gameObject);						//destroy Object, whatever it hit
	}
}
