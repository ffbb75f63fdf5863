// Part of the Unity stand-in: the host's driver (not a Unity API): scenes, the frame loop, object life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		class Scene {
			public int index;
			public string name;
			public Action build;
		}

		class PendingDestroy {
			public Object target;
			public float time;
		}

		static List<Transform> roots = new List<Transform> ();
		static Dictionary<int, Scene> scenes = new Dictionary<int, Scene> ();
		static List<PendingDestroy> pendingDestroys = new List<PendingDestroy> ();
		static List<AsyncOperation> pendingLoads = new List<AsyncOperation> ();
		static int frames;
		static bool loading;

		public static int frameCount {
			get { return frames; }
		}

		internal static int loadedLevel { get; private set; }
		internal static string loadedLevelName { get; private set; } = "";

		public static void Reset () {
			foreach (Transform root in roots.ToArray ()) MarkDestroyed (root.gameObject);
			roots = new List<Transform> ();
			scenes = new Dictionary<int, Scene> ();
			pendingDestroys = new List<PendingDestroy> ();
			pendingLoads = new List<AsyncOperation> ();
			Coroutines.Clear ();
			frames = 0;
			loading = false;
			loadedLevel = 0;
			loadedLevelName = "";
			Time.Reset ();
			Input.Reset ();
			PlayerPrefs.Reset ();
			Resources.Reset ();
		}

		public static void AddScene (int index, string name, Action build) {
			scenes[index] = new Scene { index = index, name = name, build = build };
		}

		public static void LoadScene (string name) {
			foreach (Scene s in scenes.Values) {
				if (s.name == name) {
					LoadScene (s.index);
					return;
				}
			}
			Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void LoadScene (int index) {
			Scene scene;
			if (!scenes.TryGetValue (index, out scene)) {
				Debug.LogError ("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (Transform root in roots.ToArray ())
				if (!root.gameObject.dontDestroyOnLoad) DestroyNow (root.gameObject);
			loading = true;
			try {
				scene.build ();
			} catch (Exception e) {
				Debug.LogException (e);
			} finally {
				loading = false;
			}
			loadedLevel = index;
			loadedLevelName = scene.name;
			foreach (Transform root in roots.ToArray ()) Activated (root.gameObject);
			foreach (MonoBehaviour mb in ActiveBehaviours ())
				if (!mb.destroyed) Messages.Send (mb, "OnLevelWasLoaded", index);
		}

		internal static AsyncOperation LoadSceneAsync (int index) {
			AsyncOperation op = new AsyncOperation (index);
			pendingLoads.Add (op);
			return op;
		}

		internal static AsyncOperation LoadSceneAsync (string name) {
			foreach (Scene s in scenes.Values)
				if (s.name == name) return LoadSceneAsync (s.index);
			Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		static void RunPendingLoads () {
			foreach (AsyncOperation op in pendingLoads.ToArray ()) {
				if (!op.allowSceneActivation) continue;
				pendingLoads.Remove (op);
				LoadScene (op.sceneIndex);
				op.Complete ();
			}
		}

		public static void Frames (int n) {
			for (int i = 0; i < n; i++) Frame ();
		}

		/// <summary>
		/// Each frame sends Start, Update and LateUpdate but never FixedUpdate, unlike Unity, which
		/// also runs FixedUpdate on its fixed time step.
		/// </summary>
		public static void Frame () {
			frames++;
			Time.Advance ();
			Input.BeginFrame ();
			RunPendingLoads ();
			List<MonoBehaviour> all = ActiveBehaviours ();
			foreach (MonoBehaviour mb in all) {
				if (mb.started || !mb.awoken || !Runs (mb)) continue;
				mb.started = true;
				Messages.Send (mb, "Start");
			}
			foreach (MonoBehaviour mb in all)
				if (mb.started && Runs (mb)) Messages.Send (mb, "Update");
			Coroutines.Resume (false);
			foreach (MonoBehaviour mb in all)
				if (mb.started && Runs (mb)) Messages.Send (mb, "LateUpdate");
			Coroutines.Resume (true);
			RunPendingDestroys ();
			Input.EndFrame ();
		}

		static bool Runs (MonoBehaviour mb) {
			return !mb.destroyed && mb.selfEnabled && mb.owner != null && mb.owner.activeInHierarchy;
		}

		public static void MouseDown (float x, float y) {
			Input.Press (x, y);
		}

		public static void MouseDrag (float x, float y) {
			Input.Move (x, y);
		}

		public static void MouseUp (float x, float y) {
			Input.Release (x, y);
		}

		/// <summary>
		/// Only OnApplicationQuit is sent and no object is torn down, whereas Unity, on quitting,
		/// then also disables and destroys the scene's objects, sending them OnDisable and
		/// OnDestroy.
		/// </summary>
		public static void Quit () {
			foreach (MonoBehaviour mb in ActiveBehaviours ())
				if (!mb.destroyed) Messages.Send (mb, "OnApplicationQuit");
			PlayerPrefs.Save ();
		}

		// Hierarchy bookkeeping

		internal static IEnumerable<Transform> Roots () {
			return roots.ToArray ();
		}

		internal static List<Transform> RootList () {
			return roots;
		}

		internal static void AttachTransform (GameObject go, Transform t) {
			t.owner = go;
			go.components.Insert (0, t);
			roots.Add (t);
		}

		internal static void Reparent (Transform t, Transform newParent) {
			if (ReferenceEquals (t.parentTransform, newParent) && (newParent != null || IndexOf (roots, t) >= 0)) return;
			bool wasActive = t.gameObject.activeInHierarchy;
			Detach (t);
			t.parentTransform = newParent;
			if (newParent != null) newParent.children.Add (t);
			else roots.Add (t);
			bool isActive = t.gameObject.activeInHierarchy;
			if (wasActive && !isActive) Deactivated (t.gameObject);
			if (!wasActive && isActive) Activated (t.gameObject);
		}

		internal static int IndexOf<T> (List<T> list, T item) where T : class {
			return list.FindIndex (x => ReferenceEquals (x, item));
		}

		internal static void Remove<T> (List<T> list, T item) where T : class {
			int i = IndexOf (list, item);
			if (i >= 0) list.RemoveAt (i);
		}

		static void Detach (Transform t) {
			Remove (t.parentTransform != null ? t.parentTransform.children : roots, t);
		}

		internal static List<GameObject> AllGameObjects () {
			List<GameObject> list = new List<GameObject> ();
			foreach (Transform root in roots.ToArray ()) Collect (root, list);
			return list;
		}

		static void Collect (Transform t, List<GameObject> list) {
			if (t.destroyed) return;
			list.Add (t.gameObject);
			foreach (Transform c in t.children.ToArray ()) Collect (c, list);
		}

		internal static List<Component> ActiveComponents () {
			List<Component> list = new List<Component> ();
			foreach (GameObject go in AllGameObjects ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (!c.destroyed) list.Add (c);
			return list;
		}

		static List<MonoBehaviour> ActiveBehaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (Component c in ActiveComponents ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) list.Add (mb);
			}
			return list;
		}

		static void Subtree (GameObject go, List<GameObject> list, bool activeOnly) {
			if (go.destroyed || (activeOnly && !go.selfActive)) return;
			list.Add (go);
			foreach (Transform c in go.transform.children.ToArray ()) Subtree (c.gameObject, list, activeOnly);
		}

		// Components and messages

		internal static Component AddComponent (GameObject go, Type type) {
			if (go.destroyed) throw new MissingReferenceException ("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (type.IsAbstract) {
				Debug.LogError ("Cannot add component of type '" + type.Name + "': it is abstract.");
				return null;
			}
			if (typeof (Transform).IsAssignableFrom (type)) return AddTransform (go, type);
			foreach (RequireComponent req in type.GetCustomAttributes (typeof (RequireComponent), true))
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && go.GetComponent (needed) == null) AddComponent (go, needed);
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = go;
			go.components.Add (c);
			c.StandInAdded ();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !loading && go.activeInHierarchy) Wake (mb);
			return c;
		}

		static Component AddTransform (GameObject go, Type type) {
			Transform old = go.transform;
			if (type.IsInstanceOfType (old)) return old;
			Transform t = (Transform)Activator.CreateInstance (type, true);
			t.owner = go;
			t.parentTransform = old.parentTransform;
			t.children = old.children;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			t.localPosition = old.localPosition;
			foreach (Transform c in t.children) c.parentTransform = t;
			List<Transform> siblings = old.parentTransform != null ? old.parentTransform.children : roots;
			int i = IndexOf (siblings, old);
			if (i >= 0) siblings[i] = t;
			go.components[0] = t;
			old.destroyed = true;
			return t;
		}

		internal static void Wake (MonoBehaviour mb) {
			if (mb.destroyed) return;
			if (!mb.awoken) {
				mb.awoken = true;
				Messages.Send (mb, "Awake");
			}
			if (!mb.destroyed && mb.selfEnabled && !mb.enableSent && mb.owner.activeInHierarchy) {
				mb.enableSent = true;
				Messages.Send (mb, "OnEnable");
			}
		}

		internal static void Activated (GameObject go) {
			if (loading) return;
			List<GameObject> list = new List<GameObject> ();
			Subtree (go, list, true);
			foreach (GameObject g in list) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Wake (mb);
				}
			}
		}

		internal static void Deactivated (GameObject go) {
			List<GameObject> list = new List<GameObject> ();
			Subtree (go, list, true);
			foreach (GameObject g in list) {
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					Coroutines.StopAll (mb);
					if (mb.enableSent && !mb.destroyed) {
						mb.enableSent = false;
						Messages.Send (mb, "OnDisable");
					}
				}
			}
		}

		internal static void EnabledChanged (Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || loading || b.owner == null || !b.owner.activeInHierarchy) return;
			if (mb.selfEnabled) Wake (mb);
			else if (mb.enableSent) {
				mb.enableSent = false;
				Messages.Send (mb, "OnDisable");
			}
		}

		// Destruction

		internal static void ScheduleDestroy (Object obj, float delay) {
			pendingDestroys.Add (new PendingDestroy { target = obj, time = Time.time + delay });
		}

		static void RunPendingDestroys () {
			foreach (PendingDestroy p in pendingDestroys.ToArray ()) {
				if (p.time > Time.time + 0.0001f) continue;
				pendingDestroys.Remove (p);
				if (!p.target.destroyed) DestroyNow (p.target);
			}
		}

		internal static void DestroyNow (Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				DestroyGameObject (go);
				return;
			}
			Component c = obj as Component;
			if (c is Transform) {
				Debug.LogError ("Destroying the transform component is not allowed.");
				return;
			}
			if (c != null) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					Coroutines.StopAll (mb);
					if (mb.enableSent) {
						mb.enableSent = false;
						Messages.Send (mb, "OnDisable");
					}
					if (mb.awoken) Messages.Send (mb, "OnDestroy");
				}
				c.destroyed = true;
				if (c.owner != null) Remove (c.owner.components, c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyGameObject (GameObject go) {
			if (go.destroyed) return;
			List<GameObject> list = new List<GameObject> ();
			Subtree (go, list, false);
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					Coroutines.StopAll (mb);
					if (mb.enableSent) {
						mb.enableSent = false;
						Messages.Send (mb, "OnDisable");
					}
				}
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.destroyed) Messages.Send (mb, "OnDestroy");
				}
			Detach (go.transform);
			foreach (GameObject g in list) MarkDestroyed (g);
		}

		static void MarkDestroyed (GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Coroutines.StopAll (mb);
			}
			foreach (Transform c in go.transform.children) MarkDestroyed (c.gameObject);
		}
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException (string message) : base (message) {
		}
	}
}
