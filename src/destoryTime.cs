using UnityEngine;

public class destoryTime : MonoBehaviour {
	
	public float destroyTime = 5;
	// Use this for initialization
	void Start () {
		// The object is destroyed destroyTime seconds after Start, which is 5 s by default.
		Destroy (gameObject, destroyTime);
	}
	

}
