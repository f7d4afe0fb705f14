using UnityEngine;
using System.Collections;

public class Pilot_Script : MonoBehaviour {
    public Transform target2;
    bool isCalled;  
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
    // A coroutine starts every frame while playerTalking is true.
    if(IntroPlayer_Script.playerTalking){
      StartCoroutine("wait");
    }
  }
     IEnumerator wait() {
           // Until the first 3 s wait ends, each run waits 3 s before its single turning step.
           // Later runs turn right away.
           if(!isCalled){
                yield return new WaitForSeconds(3f);
                isCalled = true;
           }

        if(isCalled){
          var lookDir = target2.position - transform.position;
          transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),0.7f*Time.deltaTime);
        }
    }
	
}
