/*
 * Creates one copy of prefab at start, only if a prefab is assigned.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {
	
	public GameObject prefab;
	
	void Start () {
		
		if(prefab){
			Instantiate(prefab);
		}
		
	}
	
	
	void Update () {
		
	}
}
