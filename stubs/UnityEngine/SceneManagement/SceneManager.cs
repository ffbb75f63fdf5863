// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scene loading handed to Engine.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) {
			Engine.LoadScene (sceneBuildIndex);
		}

		public static void LoadScene (string sceneName) {
			Engine.LoadScene (sceneName);
		}
	}
}
