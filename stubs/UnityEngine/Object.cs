// Stand-in for Unity's Object (UnityEngine): null-like when destroyed, name, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool dontDestroyOnLoad;
		[NonSerialized] string objectName = "";
		[NonSerialized] readonly int instanceId = ++lastId;
		static int lastId;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString () {
			if (destroyed) return "null";
			return name + " (" + GetType ().FullName + ")";
		}

		public override bool Equals (object other) {
			Object o = other as Object;
			if (other != null && ReferenceEquals (o, null)) return false;
			return this == o;
		}

		public override int GetHashCode () {
			return instanceId;
		}

		static bool IsNull (Object o) {
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !IsNull (o);
		}

		public static void Destroy (Object obj) {
			Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t) {
			if (IsNull (obj)) return;
			Engine.ScheduleDestroy (obj, t);
		}

		public static void DestroyObject (Object obj) {
			Destroy (obj, 0f);
		}

		public static void DestroyObject (Object obj, float t) {
			Destroy (obj, t);
		}

		public static void DestroyImmediate (Object obj) {
			if (IsNull (obj)) return;
			Engine.DestroyNow (obj);
		}

		public static void DestroyImmediate (Object obj, bool allowDestroyingAssets) {
			// The flag is ignored and assets are destroyed like any object, unlike Unity, which
			// refuses to destroy an asset unless it is true.
			DestroyImmediate (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			if (IsNull (target)) return;
			Component c = target as Component;
			// A component marks its game object, and that object need not be a root, unlike Unity,
			// which keeps only root game objects alive this way.
			Object o = c != null ? c.gameObject : target;
			o.dontDestroyOnLoad = true;
		}

		public static Object Instantiate (Object original) {
			return Cloner.Instantiate (original, null, false, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Instantiate (original, null, false, position, rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation, Transform parent) {
			return Cloner.Instantiate (original, parent, true, position, rotation);
		}

		public static Object Instantiate (Object original, Transform parent) {
			return Cloner.Instantiate (original, parent, false, null, null);
		}

		public static Object Instantiate (Object original, Transform parent, bool instantiateInWorldSpace) {
			return Cloner.Instantiate (original, parent, instantiateInWorldSpace, null, null);
		}

		public static T Instantiate<T> (T original) where T : Object {
			return (T)Instantiate ((Object)original);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate ((Object)original, position, rotation);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
			return (T)Instantiate ((Object)original, position, rotation, parent);
		}

		public static T Instantiate<T> (T original, Transform parent) where T : Object {
			return (T)Instantiate ((Object)original, parent);
		}

		public static T Instantiate<T> (T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)Instantiate ((Object)original, parent, worldPositionStays);
		}

		public static Object FindObjectOfType (Type type) {
			foreach (Component c in Engine.ActiveComponents ())
				if (type.IsInstanceOfType (c)) return c;
			if (type == typeof (GameObject) || type.IsAssignableFrom (typeof (GameObject)))
				foreach (GameObject go in Engine.AllGameObjects ())
					if (go.activeInHierarchy) return go;
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType (typeof (T));
		}

		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object> ();
			if (type == typeof (GameObject)) {
				foreach (GameObject go in Engine.AllGameObjects ())
					if (go.activeInHierarchy) found.Add (go);
				return found.ToArray ();
			}
			foreach (Component c in Engine.ActiveComponents ())
				if (type.IsInstanceOfType (c)) found.Add (c);
			return found.ToArray ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			Object[] all = FindObjectsOfType (typeof (T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}
	}
}
