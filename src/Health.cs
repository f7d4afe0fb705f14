using UnityEngine;

public class Health : MonoBehaviour {
	
	
	public int HP = 100;						//The health

	public GameObject destroyEffect;			//The effect to create when object dies

	private bool dead;							//No multiple deaths, may cause effect doubles
	
	
	// Object health reductioner
	public void ReduceHealth(int damage){
		
		// HP can go below zero. Any value at or under 0 counts as dead.
		HP -=damage;			//Change HP
		
		
		// dead stops a second Die when damage lands again before Destroy takes effect at the end
		// of the frame.
		if(HP <= 0 && dead == false){
			Die();				//Create effect, Destroy Object
		}
	}
	
	void Die(){
		
		dead = true;			//No re-spawns on eachothers friendly fire
		
		if(destroyEffect)		//no effect, no making
		Instantiate(destroyEffect,transform.position,transform.rotation);
		
		Destroy(gameObject); //Or you can play an animation here.
		
	}
}
