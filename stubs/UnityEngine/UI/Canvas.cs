// Stand-in for Unity's Canvas (UnityEngine): the root of a screen-space UI; a disabled canvas shows and catches nothing.
namespace UnityEngine {
	public sealed class Canvas : Behaviour {
		public bool isRootCanvas {
			get {
				for (Transform t = transform.parent; t != null; t = t.parent) {
					if (t.GetComponent<Canvas> () != null) return false;
				}
				return true;
			}
		}
	}
}
