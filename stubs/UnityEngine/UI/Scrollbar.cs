// Stand-in for Unity's Scrollbar (UnityEngine.UI): present in the scene; the scripts only look for it.
namespace UnityEngine.UI {
	public class Scrollbar : Selectable {
	}
}
