// Stand-in for Unity's Transform (UnityEngine): hierarchy, local/world position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space {
		World,
		Self
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		public virtual Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler (value); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.localToWorldMatrix.MultiplyPoint3x4 (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint3x4 (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation (Vector3.right, value); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation (Vector3.up, value); }
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 m = Matrix4x4.TRS (localPosition, localRot, localScl);
				return parentTransform == null ? m : parentTransform.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix {
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 TransformPoint (Vector3 p) {
			return localToWorldMatrix.MultiplyPoint3x4 (p);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			return worldToLocalMatrix.MultiplyPoint3x4 (p);
		}

		public Vector3 TransformDirection (Vector3 d) {
			return rotation * d;
		}

		public Vector3 TransformVector (Vector3 v) {
			return localToWorldMatrix.MultiplyVector (v);
		}

		public Vector3 InverseTransformVector (Vector3 v) {
			return worldToLocalMatrix.MultiplyVector (v);
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) {
			Quaternion q = Quaternion.Euler (eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) {
			Rotate (new Vector3 (x, y, z), relativeTo);
		}

		public void Rotate (Vector3 axis, float angle, Space relativeTo = Space.Self) {
			Vector3 worldAxis = relativeTo == Space.Self ? TransformDirection (axis) : axis;
			rotation = Quaternion.AngleAxis (angle, worldAxis) * rotation;
		}

		public void LookAt (Transform target) {
			LookAt (target.position, Vector3.up);
		}

		public void LookAt (Transform target, Vector3 worldUp) {
			LookAt (target.position, worldUp);
		}

		public void LookAt (Vector3 worldPosition) {
			LookAt (worldPosition, Vector3.up);
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation (d, worldUp);
		}

		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) position += TransformDirection (translation);
			else position += translation;
		}

		public void Translate (float x, float y, float z, Space relativeTo = Space.Self) {
			Translate (new Vector3 (x, y, z), relativeTo);
		}

		public void Translate (Vector3 translation, Transform relativeTo) {
			if (relativeTo != null) position += relativeTo.TransformDirection (translation);
			else position += translation;
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value, true); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public void SetParent (Transform p) {
			SetParent (p, true);
		}

		public void SetParent (Transform p, bool worldPositionStays) {
			if (p == this || (p != null && p.IsChildOf (this))) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Engine.Reparent (this, p);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if (parentTransform == null) localScl = scale;
				else {
					Vector3 ps = parentTransform.lossyScale;
					localScl = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
				}
			}
		}

		static float Div (float a, float b) {
			return b == 0f ? a : a / b;
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			if (index < 0 || index >= children.Count) throw new UnityException ("Transform child out of bounds");
			return children[index];
		}

		public Transform Find (string path) {
			return FindPath (path, false);
		}

		public Transform FindChild (string path) {
			return FindPath (path, false);
		}

		internal Transform FindActive (string path) {
			return FindPath (path, true);
		}

		Transform FindPath (string path, bool activeOnly) {
			if (path == null) return null;
			string[] parts = path.Split ('/');
			Transform current = this;
			foreach (string part in parts) {
				if (part == "") continue;
				if (part == "..") {
					current = current.parentTransform;
					if (current == null) return null;
					continue;
				}
				Transform next = null;
				foreach (Transform c in current.children) {
					if (c.destroyed || c.name != part) continue;
					if (activeOnly && !c.gameObject.activeInHierarchy) continue;
					next = c;
					break;
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public bool IsChildOf (Transform p) {
			Transform t = this;
			while (t != null) {
				if (t == p) return true;
				t = t.parentTransform;
			}
			return false;
		}

		public IEnumerator GetEnumerator () {
			return new ChildEnumerator (this);
		}

		class ChildEnumerator : IEnumerator {
			readonly Transform outer;
			int index = -1;

			public ChildEnumerator (Transform outer) {
				this.outer = outer;
			}

			public object Current {
				get { return outer.GetChild (index); }
			}

			public bool MoveNext () {
				return ++index < outer.childCount;
			}

			public void Reset () {
				index = -1;
			}
		}
	}

	public class UnityException : Exception {
		public UnityException (string message) : base (message) {
		}
	}
}
