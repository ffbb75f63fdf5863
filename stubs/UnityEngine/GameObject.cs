// Stand-in for Unity's GameObject (UnityEngine): components, active state, layer, tag, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool selfActive = true;
		[NonSerialized] int objectLayer;
		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			Engine.AttachTransform (this, new Transform ());
		}

		public GameObject (string name, params Type[] components) : this (name) {
			foreach (Type t in components) AddComponent (t);
		}

		internal GameObject (string name, bool bare) {
			this.name = name;
		}

		public Transform transform {
			get { return components.Count > 0 ? components[0] as Transform : null; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public int layer {
			get { return objectLayer; }
			// Any int is stored here, whereas Unity accepts only layers 0 to 31 and logs an error
			// for any other value.
			set { objectLayer = value; }
		}

		public bool activeSelf {
			get { return selfActive; }
		}

		public bool activeInHierarchy {
			get {
				if (destroyed) return false;
				Transform t = transform;
				while (t != null) {
					if (!t.gameObject.selfActive) return false;
					t = t.parent;
				}
				return true;
			}
		}

		public void SetActive (bool value) {
			// A destroyed object ignores the call here, whereas Unity throws
			// MissingReferenceException on any use of a destroyed GameObject.
			if (destroyed || selfActive == value) return;
			bool wasActive = activeInHierarchy;
			selfActive = value;
			bool isActive = activeInHierarchy;
			if (wasActive && !isActive) Engine.Deactivated (this);
			if (!wasActive && isActive) Engine.Activated (this);
		}

		public Component AddComponent (Type componentType) {
			return Engine.AddComponent (this, componentType);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent (typeof (T));
		}

		public T[] GetComponents<T> () {
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add ((T)(object)c);
			return found.ToArray ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			List<T> found = new List<T> ();
			CollectInChildren (found, includeInactive);
			return found.ToArray ();
		}

		void CollectInChildren<T> (List<T> found, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange (GetComponents<T> ());
			Transform t = transform;
			for (int i = 0; i < t.childCount; i++)
				t.GetChild (i).gameObject.CollectInChildren (found, includeInactive);
		}

		public static GameObject Find (string name) {
			if (string.IsNullOrEmpty (name)) return null;
			if (name.StartsWith ("/")) {
				string rest = name.Substring (1);
				int slash = rest.IndexOf ('/');
				string first = slash < 0 ? rest : rest.Substring (0, slash);
				foreach (Transform root in Engine.Roots ()) {
					if (root.name != first || !root.gameObject.activeInHierarchy) continue;
					if (slash < 0) return root.gameObject;
					Transform found = root.FindActive (rest.Substring (slash + 1));
					if (found != null) return found.gameObject;
				}
				return null;
			}
			int cut = name.IndexOf ('/');
			string head = cut < 0 ? name : name.Substring (0, cut);
			foreach (GameObject go in Engine.AllGameObjects ()) {
				if (go.name != head || !go.activeInHierarchy) continue;
				if (cut < 0) return go;
				Transform found = go.transform.FindActive (name.Substring (cut + 1));
				if (found != null) return found.gameObject;
			}
			return null;
		}
	}
}
