// Stand-in for Unity's HorizontalOrVerticalLayoutGroup and its two kinds (UnityEngine.UI): the spacing between children and the preferred height they add up to (no child is moved).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour {
		[SerializeField] float m_Spacing;

		public float spacing {
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		// As Unity's group that does not control its children's sizes: their own heights, stacked in a vertical group.
		public float preferredHeight {
			get {
				bool stacked = this is VerticalLayoutGroup;
				float height = 0f;
				int count = 0;
				foreach (Transform child in transform) {
					RectTransform rt = child as RectTransform;
					if (rt == null || !child.gameObject.activeInHierarchy) continue;
					height = stacked ? height + rt.sizeDelta.y : Mathf.Max (height, rt.sizeDelta.y);
					count++;
				}
				return stacked && count > 1 ? height + m_Spacing * (count - 1) : height;
			}
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}
}
