// Stand-in for Unity's Image (UnityEngine.UI): a sprite drawn in a colour, filled to fillAmount.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic {
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite {
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount {
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01 (value); }
		}
	}
}
