// Stand-in for Unity's Application (UnityEngine): data paths, level loading, OpenURL.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath {
			get {
				// The folder comes from an environment variable or local application data, not
				// Unity's per-platform location.
				string path = Environment.GetEnvironmentVariable ("SHOESTUDIO_DATA");
				if (string.IsNullOrEmpty (path))
					path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ShoeStudio");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		public static string dataPath {
			get { return Path.Combine (AppContext.BaseDirectory, "Assets"); }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static int loadedLevel {
			get { return Engine.loadedLevel; }
		}

		public static string loadedLevelName {
			get { return Engine.loadedLevelName; }
		}

		public static AsyncOperation LoadLevelAsync (int index) {
			return Engine.LoadSceneAsync (index);
		}

		public static AsyncOperation LoadLevelAsync (string levelName) {
			return Engine.LoadSceneAsync (levelName);
		}

		/// <summary>
		/// Only prints the URL in this stub, while Unity opens it.
		/// </summary>
		public static void OpenURL (string url) {
			Console.Out.WriteLine ("OpenURL: " + url);
		}
	}

	public class AsyncOperation : YieldInstruction {
		internal int sceneIndex;
		bool done;

		internal AsyncOperation (int sceneIndex) {
			this.sceneIndex = sceneIndex;
		}

		public bool isDone {
			get { return done; }
		}

		public float progress {
			get { return done ? 1f : (allowSceneActivation ? 0f : 0.9f); }
		}

		public bool allowSceneActivation { get; set; } = true;

		internal void Complete () {
			done = true;
		}
	}
}
