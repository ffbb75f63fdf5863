// Stand-in for Unity's InputField (UnityEngine.UI): its text, shown by its textComponent; the placeholder shows while it is empty.
namespace UnityEngine.UI {
	public class InputField : Selectable {
		[SerializeField] Text m_TextComponent;
		[SerializeField] Graphic m_Placeholder;
		[SerializeField] string m_Text = string.Empty;

		public Text textComponent {
			get { return m_TextComponent; }
			set { m_TextComponent = value; UpdateLabel (); }
		}

		public Graphic placeholder {
			get { return m_Placeholder; }
			set { m_Placeholder = value; UpdateLabel (); }
		}

		public string text {
			get { return m_Text; }
			set {
				string v = value ?? string.Empty;
				if (v == m_Text) return;
				m_Text = v;
				UpdateLabel ();
			}
		}

		void OnEnable () {
			UpdateLabel ();
		}

		void UpdateLabel () {
			if (m_TextComponent != null) m_TextComponent.text = m_Text;
			if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty (m_Text);
		}
	}
}
