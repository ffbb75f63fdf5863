// Stand-in for Unity's ContentSizeFitter (UnityEngine.UI): sizes its rect's height to its layout group's preferred height.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ContentSizeFitter : UIBehaviour {
		public enum FitMode {
			Unconstrained,
			MinSize,
			PreferredSize
		}

		[SerializeField] FitMode m_VerticalFit;

		public FitMode verticalFit {
			get { return m_VerticalFit; }
			set { m_VerticalFit = value; }
		}

		// Unity lays the canvas out once the frame's LateUpdates are done; here it is done in the fitter's own LateUpdate.
		void LateUpdate () {
			HorizontalOrVerticalLayoutGroup group = GetComponent<HorizontalOrVerticalLayoutGroup> ();
			RectTransform rt = transform as RectTransform;
			if (group == null || rt == null || m_VerticalFit == FitMode.Unconstrained) return;
			// As Unity's SetSizeWithCurrentAnchors: the anchors already give part of the height.
			RectTransform parent = rt.parent as RectTransform;
			float anchored = parent == null ? 0f : parent.rect.height * (rt.anchorMax.y - rt.anchorMin.y);
			rt.sizeDelta = new Vector2 (rt.sizeDelta.x, group.preferredHeight - anchored);
		}
	}
}
