/*
 * Each physics step, while fewer than maxAmount objects carry the prefab's tag and a random delay
 * has passed, it adds one copy near the spawner under its own transform.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject prefab;
	public int maxAmount;
	public float maxInterval;
	public float maxRadius;
	public int maxScale = 1;
	private float lastSpawnTime;
	private float tempInterval;
	
	public int count;
	
	void FixedUpdate(){
		if(prefab){
			// This counts every object in the scene with that tag, not only copies made here.
			count = GameObject.FindGameObjectsWithTag(prefab.tag).Length;
			if(count < maxAmount && Time.time > lastSpawnTime + tempInterval){
				//spawn the object within a circle radius which is defined by the spawner
				RandomSpawn();
			}
		}
	}
	
	void RandomSpawn(){
		lastSpawnTime = Time.time;
		// With an int and a float argument the float overload runs, so the delay is any value from
		// 1 to maxInterval.
		tempInterval = Random.Range(1, maxInterval);
		// X and Z offsets are drawn separately, so spawns fall in a square of side 2*maxRadius at
		// the spawner's height.
		Vector3 pos = transform.position + new Vector3(Random.Range(-maxRadius, maxRadius), 0, Random.Range(-maxRadius, maxRadius));
		GameObject instantiatedObj = (GameObject) Instantiate(prefab, pos, prefab.transform.localRotation);
		if(maxScale > 1){
			// Both arguments are ints, so the upper bound is excluded: maxScale 3 gives a scale of
			// 1 or 2.
			float scale = Random.Range(1, maxScale);
			instantiatedObj.transform.localScale = new Vector3(scale, scale, scale);
		}
		instantiatedObj.transform.parent = transform;
	}
}
