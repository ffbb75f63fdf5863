// Stand-in for Unity's Text (UnityEngine.UI): a string drawn in a font and colour.
namespace UnityEngine.UI {
	public class Text : MaskableGraphic {
		[SerializeField] Font m_Font;
		[SerializeField] string m_Text = string.Empty;

		public Font font {
			get { return m_Font; }
			set { m_Font = value; }
		}

		public virtual string text {
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
