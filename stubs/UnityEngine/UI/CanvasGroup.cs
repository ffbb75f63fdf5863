// Stand-in for Unity's CanvasGroup (UnityEngine): alpha, interactable and blocksRaycasts for a UI subtree.
namespace UnityEngine {
	public sealed class CanvasGroup : Behaviour {
		float groupAlpha = 1f;
		bool groupInteractable = true;
		bool groupBlocksRaycasts = true;

		public float alpha {
			get { return groupAlpha; }
			set { groupAlpha = Mathf.Clamp01 (value); }
		}

		public bool interactable {
			get { return groupInteractable; }
			set { groupInteractable = value; }
		}

		public bool blocksRaycasts {
			get { return groupBlocksRaycasts; }
			set { groupBlocksRaycasts = value; }
		}
	}
}
