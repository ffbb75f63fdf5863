// Stand-in for Unity's Component and Behaviour (UnityEngine): the owner object, enabled, lookups.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject owner;

		internal virtual void StandInAdded () {
		}

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner != null ? owner.transform : null; }
		}

		public override string name {
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag (string t) {
			return owner.CompareTag (t);
		}

		public Component GetComponent (Type type) {
			return owner.GetComponent (type);
		}

		public T GetComponent<T> () {
			return owner.GetComponent<T> ();
		}

		public Component GetComponent (string type) {
			return owner.GetComponent (type);
		}

		public Component[] GetComponents (Type type) {
			return owner.GetComponents (type);
		}

		public T[] GetComponents<T> () {
			return owner.GetComponents<T> ();
		}

		public Component GetComponentInChildren (Type type) {
			return owner.GetComponentInChildren (type);
		}

		public T GetComponentInChildren<T> (bool includeInactive = false) {
			return owner.GetComponentInChildren<T> (includeInactive);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			return owner.GetComponentsInChildren<T> (includeInactive);
		}

		public T GetComponentInParent<T> () {
			return owner.GetComponentInParent<T> ();
		}
	}

	public class Behaviour : Component {
		[NonSerialized] internal bool selfEnabled = true;

		public bool enabled {
			get { return selfEnabled; }
			set {
				if (selfEnabled == value) return;
				selfEnabled = value;
				Engine.EnabledChanged (this);
			}
		}

		public bool isActiveAndEnabled {
			get { return selfEnabled && owner != null && owner.activeInHierarchy; }
		}
	}
}
