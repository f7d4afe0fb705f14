// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Written for this project from its callers; not Unity's code. Host.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's object, game object, component and transform classes in memory: objects
	/// register with Host, Destroy queues the object with a due time, and Instantiate copies a game
	/// object's tree and points references into the original at their copies.
	/// </summary>
	public class Object {
		public string name = "";
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) {
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (Alive(obj)) Host.destroys.Add(new KeyValuePair<double, Object>(Time.now + t, obj));
		}

		public static Object Instantiate(Object original) {
			// Only a GameObject may be passed here or to the overload below; Unity also clones a
			// component with its object, but this cast throws for one.
			GameObject go = (GameObject)original;
			return Instantiate(original, go.transform.position, go.transform.rotation);
		}
		// A copy of the object with its components and children, placed in the current level.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, position - source.transform.position, map);
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Value is Component && !(pair.Value is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Vector3 offset, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = source.transform.position + offset;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.parent = parent;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = copy.Add(c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, offset, map);
			return copy;
		}

		// Public fields are copied as the engine's serializer would, each reference into the
		// original pointed at its counterpart in the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			// Only public fields are copied, and other references, such as lists, are shared with
			// the original; Unity also copies SerializeField fields and gives the copy its own
			// serialized lists.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					if (v is Object && map.ContainsKey((Object)v)) v = map[(Object)v];
					else if (v is Object[]) {
						Array array = (Array)((Array)v).Clone();
						for (int i = 0; i < array.Length; i++) {
							Object o = (Object)array.GetValue(i);
							if (!ReferenceEquals(o, null) && map.ContainsKey(o)) array.SetValue(map[o], i);
						}
						v = array;
					}
					f.SetValue(to, v);
				}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Host.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool InLevel {
			get { return !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.InLevel); }
		}

		internal Component Add(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// The name is copied once; Unity's Component.name reads and writes the game object's
			// name, so a later rename reaches components there but not here.
			c.name = name;
			// Public arrays, strings and styles are never null in the engine's serialized scripts.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null) {
					if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
				}
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Only active objects of the current level are found.
		internal static IEnumerable<GameObject> Live() {
			foreach (GameObject go in Host.objects.ToArray())
				if (go.InLevel && go.activeInHierarchy) yield return go;
		}
		public static GameObject Find(string name) {
			foreach (GameObject go in Live()) if (go.name == name) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that was never defined gives null here, where Unity throws.
			foreach (GameObject go in Live()) if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var found = new List<GameObject>();
			foreach (GameObject go in Live()) if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) {
			return Host.Start(this, (IEnumerator)Host.Send(this, methodName), methodName);
		}
		public void StopCoroutine(string methodName) {
			foreach (Host.Routine r in Host.routines) if (r.owner == this && r.method == methodName) r.done = true;
		}
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Routine { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
		}
	}

	public class Coroutine {}

	public class Transform : Component {
		Vector3 _position;
		Quaternion _rotation = Quaternion.identity;
		/// <summary>
		/// Scale is plain data here: children ignore it, while in Unity a parent's scale stretches
		/// its children.
		/// </summary>
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		// World values are kept; children follow their parent's moves and turns.
		public Vector3 position {
			get { return _position; }
			set {
				Vector3 delta = value - _position;
				_position = value;
				foreach (Transform c in children) c.position += delta;
			}
		}
		public Quaternion rotation {
			get { return _rotation; }
			set {
				Quaternion turn = value * Quaternion.Inverse(_rotation);
				_rotation = value;
				foreach (Transform c in children) {
					c.position = _position + turn * (c._position - _position);
					c.rotation = turn * c._rotation;
				}
			}
		}
		public Transform parent {
			get { return _parent; }
			set {
				if (!(_parent is null)) _parent.children.Remove(this);
				_parent = value;
				if (!(value is null)) value.children.Add(this);
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Quaternion localRotation {
			get { return _parent == null ? rotation : Quaternion.Inverse(_parent.rotation) * rotation; }
			set { rotation = _parent == null ? value : _parent.rotation * value; }
		}
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) {
			if (target.position != position) rotation = Quaternion.LookRotation(target.position - position);
		}
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}
}
