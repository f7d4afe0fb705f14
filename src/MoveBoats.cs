/*
 * Steers a boat toward target1 at moveSpeed until it is within one unit, then raises reachAtPos,
 * which BoatAtCorner reports to callers.
 */
using UnityEngine;

public class MoveBoats : MonoBehaviour {
    private float number, rotationSpeed = 10f;
        
     public Transform target1;
     public float moveSpeed = 1f;
     public bool reachAtPos;
     // Use this for initialization
     void Start () {
     number = 1;
     }
     
     // Update is called once per frame
     void Update () {
      if(number == 1){
           float distance = (target1.position - transform.position).magnitude;
           if(distance > 1){            
             Vector3 lookDir = target1.position - transform.position;
             lookDir.y = 0;
             transform.LookAt(target1);
             transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(lookDir),rotationSpeed*Time.deltaTime); 
             // Movement follows the current facing rather than the straight line to target1, so
             // the boat moves along its turn.
             transform.position += transform.forward * moveSpeed * Time.deltaTime;
            
           }
          if(distance < 1 ){ 
          // reachAtPos is never cleared in this script, so once it is set BoatAtCorner keeps
          // returning true.
          reachAtPos = true;
       }
      }
     }
     
    public bool BoatAtCorner(){
      return reachAtPos;
       }
}
