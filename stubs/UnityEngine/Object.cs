// Stands in for Unity's engine: objects, components, the transform hierarchy and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		internal static List<Object> doomed = new List<Object> ();

		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static implicit operator bool (Object o) { return !Dead (o); }
		public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		// Destroyed at the end of the frame.
		public static void Destroy (Object obj) { doomed.Add (obj); }

		internal static void Kill (Object obj) {
			Component component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove (component);
				component.destroyed = true;
				return;
			}
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.Attach (null);
			foreach (GameObject g in gameObject.transform.Tree ()) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (GameObject target) { target.kept = true; }

		public static T[] FindObjectsOfType<T> () where T : Object {
			return GameObject.Active ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		/// <summary>
		/// Only a GameObject can be copied here: a component as original has no transform to read,
		/// so this throws, unlike Unity, which clones the component's GameObject and returns the
		/// copied component.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			Transform t = (original as GameObject).transform;
			return Instantiate (original, t.position, t.rotation);
		}

		/// <summary>
		/// Copies the object, its children and its components' fields; references inside the copied
		/// tree point at the copies. Awake and OnEnable run at once on an active copy.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original as GameObject, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				for (Type t = pair.Key.GetType (); pair.Key is Component && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) {
							// Private fields are copied here as well as public ones; Unity copies
							// only public and SerializeField fields, so other private fields start
							// at their initial values in its clone.
							Object o = f.GetValue (pair.Key) as Object;
							f.SetValue (pair.Value, o != null && map.ContainsKey (o) ? map[o] : f.GetValue (pair.Key));
						}
			copy.transform.SetParent (parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake ();
			return copy as T;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
			// The copy keeps the original's name here; Unity adds "(Clone)" to the name of the
			// copied root.
			GameObject copy = new GameObject (original.name, null, new Type[] { original.transform.GetType () });
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			foreach (Component c in original.components)
				map[c] = c is Transform ? copy.transform : copy.AddComponent (c.GetType ());
			foreach (Transform child in original.transform)
				Copy (child.gameObject, map).transform.Attach (copy.transform);
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject", params Type[] components) : this (name, Transform.scene, components) {
		}

		// A RectTransform among the types becomes the object's transform.
		internal GameObject (string name, Transform holder, Type[] components) {
			this.name = name;
			Type type = Array.Find (components, typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
			transform = (Transform)AddComponent (type);
			transform.Attach (holder);
			foreach (Type t in components)
				if (t != type)
					AddComponent (t);
		}

		public bool activeInHierarchy {
			get {
				Transform holder = transform.holder;
				return activeSelf && (holder == Transform.scene || holder != null && holder.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Turning an object off sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was)
				Wake ();
		}

		internal void Wake () {
			foreach (GameObject g in transform.Tree ())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToArray ())
					b.Wake ();
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public Component AddComponent (Type componentType) {
			Component c = (Component)Activator.CreateInstance (componentType);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour)
				((MonoBehaviour)c).Wake ();
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity's GetComponentInChildren, which by
		/// default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () {
			foreach (GameObject g in transform.Tree ())
				if (g.GetComponent<T> () != null)
					return g.GetComponent<T> ();
			return default(T);
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T> () != null)
					return t.gameObject.GetComponent<T> ();
			return default(T);
		}

		internal static IEnumerable<GameObject> Active () { return Transform.scene.Tree ().Where (g => g.activeInHierarchy); }

		// Active objects only.
		public static GameObject Find (string name) { return Active ().FirstOrDefault (g => g.name == name); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Active ().Where (g => g.tag == tag).ToArray (); }

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		/// <summary>
		/// A message that no component handles is ignored here, while Unity's SendMessage by
		/// default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}
	}

	public class Component : Object {
		[NonSerialized] public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag) { return gameObject.CompareTag (tag); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }
	}

	/// <summary>
	/// Unity's messages (Awake, Start, Update...) reach public and private methods, found by name.
	/// </summary>
	public class MonoBehaviour : Component {
		[NonSerialized] internal bool awoken, started;

		public static void print (object message) { Debug.Log (message); }

		internal void Wake () {
			if (!gameObject.activeInHierarchy)
				return;
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			Call ("OnEnable");
		}

		internal MethodInfo Message (string message) { return GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

		internal void Call (string message, object value = null) {
			MethodInfo method = Message (message);
			if (method != null)
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new object[] { value });
		}
	}

	public class Transform : Component, IEnumerable {
		// The scene's objects are the children of this root.
		internal static Transform scene = new Transform ();

		[NonSerialized] internal Transform holder;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return holder == scene ? null : holder; } }
		public int childCount { get { return children.Count; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 position {
			get { return holder == null ? localPosition : holder.TransformPoint (localPosition); }
			set { localPosition = holder == null ? value : holder.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return holder == null ? localRotation : holder.rotation * localRotation; }
			set { localRotation = holder == null ? value : Quaternion.Inverse (holder.rotation) * value; }
		}

		public Vector3 TransformPoint (Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale (localScale, p);
			return holder == null ? p : holder.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			p = Quaternion.Inverse (localRotation) * ((holder == null ? p : holder.InverseTransformPoint (p)) - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void SetParent (Transform parent, bool worldPositionStays = true) {
			Vector3 p = position;
			Quaternion r = rotation;
			Attach (parent ?? scene);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		public void SetAsLastSibling () { Attach (holder); }

		internal void Attach (Transform holder) {
			if (this.holder != null)
				this.holder.children.Remove (this);
			this.holder = holder;
			if (holder != null)
				holder.children.Add (this);
		}

		internal IEnumerable<GameObject> Tree () {
			if (gameObject != null)
				yield return gameObject;
			foreach (Transform child in children.ToArray ())
				foreach (GameObject g in child.Tree ())
					yield return g;
		}

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path) {
			GameObject prefab;
			prefabs.TryGetValue (path, out prefab);
			return prefab;
		}

		// Not Unity's: registers a prefab under a name. It is an asset, outside the scene, and never played.
		public static GameObject Add (string path, params Type[] components) { return prefabs[path] = new GameObject (path, null, components); }
	}
}
