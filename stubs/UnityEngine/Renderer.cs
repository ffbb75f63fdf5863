// Stand-in for Unity's Renderer and MeshRenderer (UnityEngine): materials (instanced on get), enabled, bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		bool rendererEnabled = true;
		Material[] slots = new Material[0];
		[NonSerialized] HashSet<Material> owned = new HashSet<Material> (ReferenceEqualityComparer.Instance);

		public bool enabled {
			get { return rendererEnabled; }
			set { rendererEnabled = value; }
		}

		public Material sharedMaterial {
			get { return slots.Length > 0 ? slots[0] : null; }
			set {
				if (slots.Length == 0) slots = new Material[1];
				slots[0] = value;
			}
		}

		public Material[] sharedMaterials {
			get { return (Material[])slots.Clone (); }
			set { slots = value == null ? new Material[0] : (Material[])value.Clone (); }
		}

		public Material material {
			get {
				if (slots.Length == 0) return null;
				slots[0] = Own (slots[0]);
				return slots[0];
			}
			set { sharedMaterial = value; }
		}

		Material Own (Material m) {
			if (m == null || owned.Contains (m)) return m;
			Material copy = new Material (m);
			copy.name = m.name + " (Instance)";
			owned.Add (copy);
			return copy;
		}

		public Bounds bounds {
			get {
				MeshFilter filter = GetComponent<MeshFilter> ();
				if (filter == null || filter.sharedMesh == null) return new Bounds (transform.position, Vector3.zero);
				Bounds local = filter.sharedMesh.bounds;
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 lo = local.min, hi = local.max;
				Bounds b = new Bounds (m.MultiplyPoint3x4 (lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate (m.MultiplyPoint3x4 (new Vector3 ((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}
}
