/*
 * Lays out the title and two buttons scaled to screen width, fades the unfocused buttons from
 * transparent to half opacity, and swaps in each button's focused texture while the mouse is over
 * it; clicking the demo button loads the Demo level and the other opens a web page.
 */
using UnityEngine;

public class MenuGui : MonoBehaviour {
    
	public GUITexture ProWeapons,demoUnfocus,demoFocus,downloadUnfocus,downloadFocus;
	public float fadeSpeed = 1.5f;
	private Color initialColor;
	private bool fadeStarting = true;
	private float sWidth;

	void Start () {
		
		// Scale relative to a 1280-pixel-wide layout; at 1920 wide it is 1.5, so each 166-pixel
		// button becomes 249 pixels.
		sWidth = Screen.width/1280.0f;
		ResizingTextures();
		demoFocus.enabled = false;
		downloadFocus.enabled = false;
		
		// Both unfocused buttons share one colour, taken from demoUnfocus with alpha set to zero,
		// so they start invisible and fade together.
		initialColor = demoUnfocus.color;
		initialColor.a = 0.0f;
		demoUnfocus.color = initialColor;
		downloadUnfocus.color = initialColor;
		
	}
	
	void Update () {
		DemoClick();
		DownloadClick();
		
		if(fadeStarting == true){
			StartFade();
		}
	}
	
	void FadeIn (){
		// Each frame the lerp closes a fixed fraction of the remaining gap: with fadeSpeed 1.5 at
		// 60 fps it closes 2.5%, so alpha nears 0.5 without reaching it on its own.
		initialColor.a = Mathf.Lerp(initialColor.a, 0.5f, fadeSpeed * Time.deltaTime);
		demoUnfocus.color = initialColor;
		downloadUnfocus.color = initialColor;
	
	}
	
	void StartFade (){
		FadeIn();
		// Snapping at 0.49 ends the fade, which the lerp alone would only approach.
		if (initialColor.a >=0.49f){
			initialColor.a = 0.5f;
			demoUnfocus.color = initialColor;
			downloadUnfocus.color = initialColor;
			fadeStarting = false;
		}
	}

	
	void ResizingTextures() {
		// Offsets of minus half the width and height centre each texture on its screen position,
		// for example 262.5 of 525 and 43 of 86.
		ProWeapons.pixelInset = new Rect(-sWidth*(262.5f),-sWidth*(43) ,sWidth*(525), sWidth*(86));
		demoUnfocus.pixelInset = new Rect(-sWidth*(83) , -sWidth*(83),sWidth*(166),sWidth*(166));
		demoFocus.pixelInset = new Rect(-sWidth*(83) , -sWidth*(83),sWidth*(166),sWidth*(166));
		downloadUnfocus.pixelInset = new Rect(-sWidth*(83), -sWidth*(83),sWidth*(166),sWidth*(166));
		downloadFocus.pixelInset = new Rect(-sWidth*(83), -sWidth*(83),sWidth*(166),sWidth*(166));
	}
	
	void DemoClick(){
		// Hover is tested on the unfocused texture's rectangle, which matches the focused one
		// because both get the same inset.
		if(demoUnfocus.HitTest(Input.mousePosition)){
			demoFocus.enabled = true;
			demoUnfocus.enabled = false;
			if(Input.GetMouseButtonDown(0)){
				Application.LoadLevel("Demo");
			}
		}
		else{
			demoUnfocus.enabled = true;
			demoFocus.enabled = false;
		}
	}

	void DownloadClick(){
		if(downloadUnfocus.HitTest(Input.mousePosition)){
			downloadFocus.enabled = true;
			downloadUnfocus.enabled = false;
			if(Input.GetMouseButtonDown(0)){
				Application.OpenURL("https://publisher.example/weapons");
			}
		}
		else{
			downloadUnfocus.enabled = true;
			downloadFocus.enabled = false;
		}
	}
}
