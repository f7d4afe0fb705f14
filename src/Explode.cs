using UnityEngine;
using System.Collections.Generic;


public class Explode : MonoBehaviour {
	
	public GameObject BlastPiece;		//basic piece of the mine
	
	public int amount;					//amount of pieces
	public float scale;					//scale (random min, max = / . * scale)
	public float force;					//force of pieces			
	
	public float lifetime = 3.0f;
	
	//hold pieces
	List<GameObject> pieces = new List<GameObject>();		
	
	// Use this for initialization
	void Start () {
		
		//generate parts
		if(BlastPiece)
		for(int i=0;i < amount;i++)
		{
			// Pieces are sized between a third of scale and scale, e.g. scale 3 gives 1 to 3.
			float scaling = Random.Range(scale/3,scale);

			// Integer Random.Range excludes its max, so each axis offset is -2 to 1.
			GameObject go = (GameObject)Instantiate(BlastPiece,transform.position + new Vector3(Random.Range(-2,2),Random.Range(-2,2),Random.Range(-2,2)),Quaternion.identity);
			go.transform.localScale = new Vector3 (scaling, scaling, scaling);
			pieces.Add(go);
			// Each piece self-destructs after 5 s, apart from this object's lifetime.
			Destroy(go,5f);
		}
		
		//give force to all parts
		for(int i=0;i < pieces.Count;i++)
		if(pieces[i].rigidbody)
		pieces[i].rigidbody.AddExplosionForce(force,transform.position,10,0.0f,ForceMode.Impulse);
		
		
		Destroy(gameObject,lifetime);
	}
}
