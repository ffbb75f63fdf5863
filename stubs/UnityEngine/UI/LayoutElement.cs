// Stand-in for Unity's LayoutElement (UnityEngine.UI): the sizes a layout group would give the element (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class LayoutElement : UIBehaviour {
		[SerializeField] bool m_IgnoreLayout;
		[SerializeField] float m_MinWidth = -1f;
		[SerializeField] float m_MinHeight = -1f;

		public virtual bool ignoreLayout {
			get { return m_IgnoreLayout; }
			set { m_IgnoreLayout = value; }
		}

		public virtual float minWidth {
			get { return m_MinWidth; }
			set { m_MinWidth = value; }
		}

		public virtual float minHeight {
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}
	}
}
