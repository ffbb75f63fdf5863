// Stand-in for Unity's Mesh and MeshFilter (UnityEngine): vertices and per-submesh triangles.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Mesh : Object {
		Vector3[] meshVertices = new Vector3[0];
		Vector3[] meshNormals = new Vector3[0];
		Vector2[] meshUV = new Vector2[0];
		List<int[]> submeshes = new List<int[]> { new int[0] };
		Bounds meshBounds;

		public Vector3[] vertices {
			get { return (Vector3[])meshVertices.Clone (); }
			set {
				meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone ();
				RecalculateBounds ();
			}
		}

		public int subMeshCount {
			get { return submeshes.Count; }
			set {
				while (submeshes.Count < value) submeshes.Add (new int[0]);
				while (submeshes.Count > Math.Max (1, value)) submeshes.RemoveAt (submeshes.Count - 1);
			}
		}

		public int[] triangles {
			get {
				List<int> all = new List<int> ();
				foreach (int[] s in submeshes) all.AddRange (s);
				return all.ToArray ();
			}
			set {
				// Indices are not checked against the vertex count, unlike Unity, which rejects
				// out-of-range indices with an error.
				submeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone () };
				RecalculateBounds ();
			}
		}

		public int[] GetTriangles (int submesh) {
			if (submesh < 0 || submesh >= submeshes.Count) throw new IndexOutOfRangeException ("Failed getting triangles. Submesh index is out of bounds.");
			return (int[])submeshes[submesh].Clone ();
		}

		public void SetTriangles (int[] triangles, int submesh) {
			// A submesh index past the end grows subMeshCount here, unlike Unity, which logs that
			// the index is out of bounds and sets nothing.
			if (submesh >= submeshes.Count) subMeshCount = submesh + 1;
			submeshes[submesh] = triangles == null ? new int[0] : (int[])triangles.Clone ();
		}

		public Bounds bounds {
			get { return meshBounds; }
			set { meshBounds = value; }
		}

		public void RecalculateBounds () {
			if (meshVertices.Length == 0) {
				meshBounds = new Bounds (Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds (meshVertices[0], Vector3.zero);
			foreach (Vector3 v in meshVertices) b.Encapsulate (v);
			meshBounds = b;
		}

		public void Clear () {
			meshVertices = new Vector3[0];
			meshNormals = new Vector3[0];
			meshUV = new Vector2[0];
			submeshes = new List<int[]> { new int[0] };
			meshBounds = new Bounds ();
		}

		internal Vector3[] SharedVertices {
			get { return meshVertices; }
		}

		internal Mesh Copy () {
			Mesh m = new Mesh ();
			m.name = name + " Instance";
			m.meshVertices = (Vector3[])meshVertices.Clone ();
			m.meshNormals = (Vector3[])meshNormals.Clone ();
			m.meshUV = (Vector2[])meshUV.Clone ();
			m.submeshes = new List<int[]> (submeshes);
			m.meshBounds = meshBounds;
			return m;
		}
	}

	public sealed class MeshFilter : Component {
		Mesh filterMesh;
		[NonSerialized] bool ownsMesh;

		public Mesh sharedMesh {
			get { return filterMesh; }
			set {
				filterMesh = value;
				ownsMesh = false;
			}
		}

		public Mesh mesh {
			get {
				if (filterMesh != null && !ownsMesh) {
					filterMesh = filterMesh.Copy ();
					ownsMesh = true;
				}
				return filterMesh;
			}
			set {
				filterMesh = value;
				ownsMesh = false;
			}
		}
	}
}
