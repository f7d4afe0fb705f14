// Stand-ins for Unity's Standard Assets that the scripts call. Written for this project from its
// callers; not the assets' code.
using UnityEngine;

// First-person input: the scripts only turn it off.
public class FPSInputController : MonoBehaviour {}

// Base of the image effects: a material made from the shader on first use.
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material madeMaterial;
	protected Material material {
		get {
			if (madeMaterial == null) madeMaterial = new Material(shader);
			return madeMaterial;
		}
	}
}
