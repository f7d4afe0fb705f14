/*
 * Shows the name and description of the player's current weapon, looked up by the controller's
 * index in its weapon list and in Strings.weaponDesc, and returns to the Menu level on Escape.
 */
using UnityEngine;

public class DemoGui : MonoBehaviour {
	
	private WeaponController controller;
	public GUIText weapon,description,animText;
	
	private int index;
	
	void Start () {
		// Integer division makes fonts grow in steps per 320 pixels of width, so a 1280-wide
		// screen gives 4 and a weapon font of 32; below 320 wide every size is zero.
		int size = Screen.width/320;
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponController>();
		animText.text = Strings.animNote;
		weapon.fontSize = 8 * size;
		description.fontSize = 5 * size;
		animText.fontSize = 4 * size;
		
	}
	

	void Update () {
		index = controller.GetIndex();
		
		if(controller){
			weapon.text = controller.weapons[index].name;
			description.text = Strings.weaponDesc[index];
		}
		
		if(Input.GetKeyUp(KeyCode.Escape)){
         	Application.LoadLevel("Menu");
		}
	}
}
