// Stand-in for Unity's Camera (UnityEngine): a perspective camera at its transform, for rays and projections.
using System;

namespace UnityEngine {
	[Flags]
	public enum DepthTextureMode {
		None = 0,
		Depth = 1,
		DepthNormals = 2
	}

	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		/// <summary>
		/// Fixed at Unity's default here; in Unity nearClipPlane is a settable property.
		/// </summary>
		const float nearClipPlane = 0.3f;
		public DepthTextureMode depthTextureMode { get; set; }

		/// <summary>
		/// Always the screen's ratio here; Unity also lets aspect be set.
		/// </summary>
		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		float TanHalf {
			get { return (float)Math.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float x = (2f * position.x / Screen.width - 1f) * TanHalf * aspect;
			float y = (2f * position.y / Screen.height - 1f) * TanHalf;
			Vector3 local = new Vector3 (x, y, 1f);
			Quaternion rot = transform.rotation;
			Vector3 dir = rot * local;
			return new Ray (transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			if (Math.Abs (local.z) < 1e-6f) return new Vector3 (0f, 0f, local.z);
			float x = local.x / (local.z * TanHalf * aspect);
			float y = local.y / (local.z * TanHalf);
			return new Vector3 ((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
