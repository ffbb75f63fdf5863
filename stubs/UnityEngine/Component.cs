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

		public Component GetComponent (Type type) {
			return owner.GetComponent (type);
		}

		public T GetComponent<T> () {
			return owner.GetComponent<T> ();
		}

		public T[] GetComponents<T> () {
			return owner.GetComponents<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			return owner.GetComponentsInChildren<T> (includeInactive);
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
