/*
 * Flies a helicopter to target1, moving along its facing, and within one unit switches to stage 2.
 * In stage 2 it stays in place and only turns gradually to face target2.
 */
using UnityEngine;

public class HeliCopterMovement1 : MonoBehaviour {
	float number;
	private float rotationSpeed = 0.5f;
	public float moveSpeed=1;
	public Transform target1;
	public Transform target2;

	// Use this for initialization
	void Start () {
		number = 1;
	}
	
	// Update is called once per frame
	void Update () {

				if(number==1){
						float distance = (target1.position - this.transform.position).magnitude;
						if ( distance > 1.0F )
						{
								Vector3 target = target1.position - this.transform.position;
								// LookAt sets the facing straight at target1 before the slerp, so
								// the turn toward target1 is immediate rather than gradual.
								transform.LookAt (target1);
								transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
								transform.position += transform.forward * moveSpeed * Time.deltaTime;
				
						}

						if(distance<1){
							number = 2;
					}
				}else if(number==2){
				Vector3 target = target2.position - this.transform.position;
				
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target), rotationSpeed * Time.deltaTime);
				
				
				
			
		}
	}

}
