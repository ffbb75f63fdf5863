// Stand-in for Unity's HorizontalOrVerticalLayoutGroup and its two kinds (UnityEngine.UI): the spacing between children (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour {
		[SerializeField] float m_Spacing;

		public float spacing {
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}
}
