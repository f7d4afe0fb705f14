using UnityEngine;

public class EnemyCounter : MonoBehaviour {
	public static int enemies;
	public static int Totalenemies;
public bool isWaited;
	// Use this for initialization
	void Start () {
		isWaited = false;	 
		// A nonzero start keeps GameManager from completing the mission before the first real
		// count.
		enemies = 4;
		Totalenemies = 0;
	}
	
	// Update is called once per frame
	void Update () {	
	if(GameManager.startGame){
			enemies = GameObject.FindGameObjectsWithTag ("Enemy").Length;
			// The total is taken once, from the first counted frame, and is the denominator of the
			// on-screen score.
			if(!isWaited){
				isWaited=true;
					Totalenemies=enemies;
					
				}
				}

	}
	
}
