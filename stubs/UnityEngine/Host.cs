// Stand-in for the Unity engine (UnityEngine): the player loop. Host is the stand-in's own host
// side, for what Unity's player does: it runs the frames, loads levels and keeps the input, the
// drawn GUI and the played audio of the last frame for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> levelNames = new List<string>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static string pendingLevel;
		static double fixedTime;
		static int frame;

		// What OnGUI drew and what audio played in the last frame.
		public static readonly List<GUI.Item> Drawn = new List<GUI.Item>();
		public static readonly List<AudioClip> Played = new List<AudioClip>();
		// Receives Debug.Log; null writes to standard output.
		public static Action<string> Log;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public double due;
			public float rate;
			public int frame;
			public bool done;
		}

		public static void Reset() {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); destroys.Clear(); routines.Clear(); invokes.Clear();
			builders.Clear(); levelNames.Clear();
			pendingLevel = null;
			Time.now = fixedTime = 0; Time.timeScale = 1;
			Application.loadedLevelName = ""; Application.loadedLevel = 0;
			Screen.width = 1024; Screen.height = 768;
			Input.Clear(); Input.mousePosition = Vector3.zero;
			PlayerPrefs.values.Clear();
			Drawn.Clear(); Played.Clear();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// The next frame's input.
		public static void Touch(TouchPhase phase, Vector2 position) {
			Input.touchList.Add(new Touch { phase = phase, position = position });
		}
		public static void Mouse(Vector3 position, int button = -1, bool down = false, bool up = false) {
			Input.mousePosition = position;
			if (button < 0) return;
			if (down) Input.mouseDown[button] = true;
			if (up) Input.mouseUp[button] = true; else Input.mouseHeld[button] = true;
		}
		public static void Scroll(float amount) { Input.scroll = amount; }
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

		// A level is built by the builder registered under its name; a name without one loads empty.
		public static void RegisterLevel(string name, Action builder) {
			builders[name] = builder;
			if (!levelNames.Contains(name)) levelNames.Add(name);
		}
		public static void Load(string name) {
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) if (go.InLevel) Kill(go);
			if (!levelNames.Contains(name)) levelNames.Add(name);
			Application.loadedLevelName = name;
			Application.loadedLevel = levelNames.IndexOf(name);
			Action build;
			if (builders.TryGetValue(name, out build)) build();
		}
		internal static string LevelName(int index) { return levelNames[index]; }

		// An object the host makes outside the level, until it is instantiated.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Frame() {
			frame++;
			double step = FrameTime * Time.timeScale;
			Time.now += step;
			Time.frameDelta = (float)step;
			Drawn.Clear(); Played.Clear();
			StartNew();
			while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-9) {
				fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			Broadcast("Update");
			RunRoutines();
			GUI.matrix = Matrix4x4.identity;
			GUI.clickTaken = false;
			Broadcast("OnGUI");
			foreach (Camera cam in Live<Camera>())
				foreach (Component b in cam.gameObject.components.ToArray())
					if (b is MonoBehaviour && ((MonoBehaviour)b).enabled) Send(b, "OnRenderImage", new RenderTexture(Screen.width, Screen.height, 24), new RenderTexture(Screen.width, Screen.height, 24));
			foreach (var d in destroys.ToArray())
				if (d.Key <= Time.now + 1e-9) { destroys.Remove(d); Kill(d.Value); }
			// Every touch, button and key is cleared here, unlike Unity, where a button stays held
			// until it is released. Any held input must therefore be sent again each frame.
			Input.Clear();
			if (pendingLevel != null) Load(pendingLevel);
		}

		internal static List<T> Live<T>() where T : Component {
			var list = new List<T>();
			foreach (GameObject go in GameObject.Live())
				foreach (Component c in go.components)
					if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add((T)c);
			return list;
		}

		// Awake for every new script of an active object, then Start for the enabled ones.
		static void StartNew() {
			// Awake runs at the start of the next frame, not when the script is added as in Unity.
			// Because this list is taken before Awake, a script added during Awake starts one
			// frame later.
			List<MonoBehaviour> all = Live<MonoBehaviour>();
			foreach (GameObject go in GameObject.Live())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && !c.destroyed) {
						((MonoBehaviour)c).awoken = true;
						Send(c, "Awake");
					}
			foreach (MonoBehaviour b in all)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
		}

		// Messages are the scripts' own methods, found by name whatever their access.
		internal static object Send(Component target, string name, params object[] args) {
			Dictionary<string, MethodInfo> found;
			Type type = target.GetType();
			if (!messages.TryGetValue(type, out found)) messages[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			if (!found.TryGetValue(name, out method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				found[name] = method;
			}
			if (method == null) return null;
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void SendAll(GameObject target, string name, params object[] args) {
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Send(c, name, args);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string method) {
			var r = new Routine { owner = owner, body = body, method = method };
			if (body != null && Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs the body to its next yield; false once it has ended.
		static bool Advance(Routine r) {
			if (!r.body.MoveNext()) return false;
			r.frame = frame;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Only WaitForSeconds delays by time, measured in scaled time. Any other yielded
			// value, a nested coroutine included, resumes on the next frame; Unity instead waits
			// for a yielded coroutine to finish.
			r.due = wait == null ? 0 : Time.now + wait.seconds;
			return true;
		}

		static bool Ended(MonoBehaviour owner) { return owner.destroyed || !owner.gameObject.activeInHierarchy; }

		static void RunRoutines() {
			foreach (Routine r in routines.ToArray()) {
				if (r.done || Ended(r.owner)) { routines.Remove(r); continue; }
				// A routine advanced during this frame, such as one just started, does not advance
				// a second time in the same frame.
				if (r.frame == frame || r.due > Time.now + 1e-9) continue;
				if (!Advance(r)) routines.Remove(r);
			}
			foreach (Routine r in invokes.ToArray()) {
				if (r.owner.destroyed) { invokes.Remove(r); continue; }
				if (r.due > Time.now + 1e-9) continue;
				if (r.rate > 0) r.due += r.rate; else invokes.Remove(r);
				Send(r.owner, r.method);
			}
		}

		static void Kill(Object obj) {
			if (obj.destroyed) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (!(c is null)) c.gameObject.components.Remove(c);
			if (go is null) return;
			foreach (Component part in go.components) part.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.transform.parent = null;
			objects.Remove(go);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
