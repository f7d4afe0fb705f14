using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
	
	// The frames to be animated
	public Texture2D[] frames ;
	
	// Current index of the frame being used
	private int frameIndex = 0 ;
	
	// Projector component
	private Projector projector ;
	
	// Our desired FPS for this animation
	public float fps = 30.0f ;
		
	void Start()
	{
		// Get the projector component
		projector = GetComponent < Projector >() ;
		
		// Start the animation
		NextFrame () ;
		
		// Repeat
		InvokeRepeating( "NextFrame" , 1 / fps , 1 / fps) ;	
	}
	
	void NextFrame( )
	{
		// Set the projectors texture
		projector.material.SetTexture("_ShadowTex" , frames[frameIndex]) ;
			
		// Increase the frameIndex and take the remainder after division
		frameIndex = ( frameIndex + 1 ) % frames.Length ;
			
	}
}
