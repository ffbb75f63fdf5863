// Stand-in for Unity's TextMesh (UnityEngine): a string shown in the world by the object's MeshRenderer.
namespace UnityEngine {
	public class TextMesh : Component {
		[SerializeField] string m_Text = string.Empty;

		public string text {
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
