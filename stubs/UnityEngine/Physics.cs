// Stand-in for Unity's Collider, MeshCollider and Physics.Raycast (UnityEngine): rays against mesh triangles.
using System;

namespace UnityEngine {
	public class Collider : Component {
		bool colliderEnabled = true;

		public bool enabled {
			get { return colliderEnabled; }
			set { colliderEnabled = value; }
		}

		/// <summary>
		/// The base collider never reports a hit, so only MeshCollider can be hit by a ray here,
		/// while Unity's box, sphere, capsule and other colliders are hit too.
		/// </summary>
		internal virtual bool RaycastLocal (Ray ray, float maxDistance, ref RaycastHit hit) {
			return false;
		}

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			return colliderEnabled && RaycastLocal (ray, maxDistance, ref hitInfo);
		}
	}

	public class MeshCollider : Collider {
		Mesh colliderMesh;

		public Mesh sharedMesh {
			get { return colliderMesh; }
			set { colliderMesh = value; }
		}

		internal override void StandInAdded () {
			MeshFilter filter = GetComponent<MeshFilter> ();
			if (filter != null) colliderMesh = filter.sharedMesh;
		}

		internal override bool RaycastLocal (Ray ray, float maxDistance, ref RaycastHit hit) {
			if (colliderMesh == null) return false;
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3[] local = colliderMesh.SharedVertices;
			Vector3[] v = new Vector3[local.Length];
			for (int i = 0; i < v.Length; i++) v[i] = m.MultiplyPoint3x4 (local[i]);
			int[] t = colliderMesh.triangles;
			bool found = false;
			float best = maxDistance;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 a = v[t[i]], b = v[t[i + 1]], c = v[t[i + 2]];
				Vector3 normal;
				float u, w, d;
				if (!Physics.HitTriangle (ray, a, b, c, out d, out u, out w, out normal) || d > best) continue;
				best = d;
				found = true;
				hit.hitCollider = this;
				hit.distance = d;
				hit.point = ray.GetPoint (d);
				hit.normal = normal;
				hit.triangleIndex = i / 3;
			}
			return found;
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast (Ray ray) {
			RaycastHit hit;
			return Raycast (ray, out hit, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, float maxDistance) {
			RaycastHit hit;
			return Raycast (ray, out hit, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, float maxDistance, int layerMask) {
			RaycastHit hit;
			return Raycast (ray, out hit, maxDistance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			return Raycast (ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast (ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit ();
			bool found = false;
			float best = maxDistance;
			foreach (Component c in Engine.ActiveComponents ()) {
				Collider col = c as Collider;
				if (col == null || !col.enabled || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				RaycastHit hit = new RaycastHit ();
				if (!col.RaycastLocal (ray, best, ref hit) || hit.distance > best) continue;
				best = hit.distance;
				hitInfo = hit;
				found = true;
			}
			return found;
		}

		internal static bool HitTriangle (Ray ray, Vector3 a, Vector3 b, Vector3 c, out float distance, out float u, out float v, out Vector3 normal) {
			distance = u = v = 0f;
			Vector3 e1 = b - a, e2 = c - a;
			normal = Vector3.Cross (e1, e2).normalized;
			Vector3 dir = ray.direction;
			if (Vector3.Dot (normal, dir) >= 0f) return false;
			Vector3 p = Vector3.Cross (dir, e2);
			float det = Vector3.Dot (e1, p);
			if (Math.Abs (det) < 1e-12f) return false;
			float inv = 1f / det;
			Vector3 s = ray.origin - a;
			u = Vector3.Dot (s, p) * inv;
			if (u < 0f || u > 1f) return false;
			Vector3 q = Vector3.Cross (s, e1);
			v = Vector3.Dot (dir, q) * inv;
			if (v < 0f || u + v > 1f) return false;
			distance = Vector3.Dot (e2, q) * inv;
			return distance >= 0f;
		}
	}
}
