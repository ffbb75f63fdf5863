// Stand-in for Unity's CanvasRenderer (UnityEngine): the component a UI graphic draws through; nothing is drawn here.
namespace UnityEngine {
	public sealed class CanvasRenderer : Component {
	}
}
