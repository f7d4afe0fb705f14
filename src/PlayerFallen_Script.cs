/*
 * When GameManager.game_Over is set, gives this object a rigidbody with gravity and mass 5 so it
 * falls. 3.5 seconds later, or 3.5 seconds after it first hits Ground or Water, it switches on the
 * mission's second camera and helicopter wreck, hides the mission's enemies and this object, and
 * sets the static playerDied flag.
 */
using UnityEngine;
using System.Collections;

public class PlayerFallen_Script : MonoBehaviour {
        public GameObject[] secondCamera;
        public GameObject[] destroyHelicopter;
        public GameObject[] enemies;
        bool isDestroy ,isCol;
        /// <summary>
        /// Static, so other scripts can read it without a reference; Start resets it because static
        /// values outlive a level load.
        /// </summary>
        public static bool playerDied;
          void Start() {
             isCol =false;
             isDestroy= false;
             playerDied = false;
          }
          
        void Update () {
         // isDestroy makes the fall setup run only once, although game_Over is checked every
         // frame.
         if(GameManager.game_Over && isDestroy == false){
              isDestroy = true;
              gameObject.AddComponent<Rigidbody>();
              this.rigidbody.mass = 5f;
              this.rigidbody.useGravity = true;
              StartCoroutine("wait");
          }
        }
        void OnCollisionEnter (Collision collision) {
           if(collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Water"){
             if(isCol == false){
               isCol =true;
               Debug.Log("Heli Collide to Ground!");
               StartCoroutine("wait");
               }
            }
         }
         
         
         IEnumerator wait() {
             yield return new WaitForSeconds(3.5f);
               // Each array is indexed by SelectMission minus one, so mission 2 uses element 1.
               secondCamera[PlayerPrefs.GetInt("SelectMission")-1].SetActive(true);
               destroyHelicopter[PlayerPrefs.GetInt("SelectMission")-1].SetActive(true);
               enemies[PlayerPrefs.GetInt("SelectMission")-1].SetActive(false);
               gameObject.SetActive(false);
               playerDied =true;  
        }
         
         
         
}
