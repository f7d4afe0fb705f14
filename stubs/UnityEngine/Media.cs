// Stand-in for the Unity engine (UnityEngine): time, screen, input, GUI, textures, cameras, sound,
// animation, levels, preferences and logging. Nothing is rendered or heard: what OnGUI draws and
// what audio plays is recorded for the host. Written for this project from its callers; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static float frameDelta;
		internal static bool inFixed;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Screen points count from the bottom left.
	public static class Input {
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
		internal static readonly List<KeyCode> keysUp = new List<KeyCode>();
		internal static float scroll;
		public static Vector3 mousePosition;
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		/// <summary>
		/// Only the scroll wheel answers here; any other axis, such as "Horizontal", reads 0,
		/// unlike Unity.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		internal static void Clear() {
			touchList.Clear(); keysUp.Clear(); scroll = 0;
			Array.Clear(mouseDown, 0, 3); Array.Clear(mouseHeld, 0, 3); Array.Clear(mouseUp, 0, 3);
		}
	}

	public class GUIStyle {}

	// GUI coordinates count from the top left, through GUI.matrix.
	public static class GUI {
		public class Item {
			public string kind, text;
			public Rect position;
			public Texture image;
			public GUIStyle style;
		}
		public static Matrix4x4 matrix = Matrix4x4.identity;
		// Set once a button has taken this frame's click: later buttons answer false.
		internal static bool clickTaken;

		static void Record(string kind, Rect position, string text, Texture image, GUIStyle style) {
			Host.Drawn.Add(new Item { kind = kind, position = position, text = text, image = image, style = style });
		}
		/// <summary>
		/// Unity's GUI.Button answers true when the mouse is released over it. Here it answers on
		/// the frame the left button goes down, after flipping the bottom-left mouse point into
		/// top-left GUI coordinates.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Record("Button", position, text, null, style);
			if (clickTaken || !Input.GetMouseButtonDown(0)) return false;
			Vector3 min = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 max = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			clickTaken = new Rect(min.x, min.y, max.x - min.x, max.y - min.y).Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			return clickTaken;
		}
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image, null); }
	}

	public class Texture : Object {
		public int width, height;
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}
	public class Shader : Object {}
	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(Shader shader) {}
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) {
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}
	public class Projector : Behaviour {
		public Material material;
	}
	public static class Graphics {
		// The renderer is not rebuilt: nothing is drawn.
		public static void Blit(Texture source, RenderTexture dest, Material mat) {}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		// The object's position is a viewport point; pixelInset is its rectangle in pixels around it.
		public bool HitTest(Vector3 screenPosition) {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}
	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		// The active camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (Camera c in Host.Live<Camera>()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + local.x / local.z * scale, Screen.height / 2f + local.y / local.z * scale, local.z);
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { if (clip) Host.Played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { if (clip) Host.Played.Add(clip); }
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState {
		public float speed = 1;
		public WrapMode wrapMode;
	}

	// Clips are known by name; a clip plays until it is stopped or another is played.
	public class Animation : Behaviour {
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		/// <summary>
		/// Any name makes a new state here, whereas Unity's indexer gives null for a clip the
		/// Animation does not have.
		/// </summary>
		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		/// <summary>
		/// Always returns true, whereas Unity's Play returns false for a clip that cannot be
		/// played.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// The level is replaced at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.LevelName(index)); }
		/// <summary>
		/// Only prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>
	/// Holds only ints, and only in memory for the run, unlike Unity, which also stores floats and
	/// strings and keeps them between runs.
	/// </summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) {
			if (Host.Log != null) Host.Log(message + ""); else Console.WriteLine(message);
		}
		/// <summary>
		/// Draws nothing.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) {}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {}
	}

	public class HideInInspector : Attribute {}
	public class ExecuteInEditMode : Attribute {}
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}
}
