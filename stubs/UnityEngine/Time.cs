// Stand-in for Unity's Time (UnityEngine): a fixed 1/60 s per frame of game and real time.
namespace UnityEngine {
	public static class Time {
		public const float FrameLength = 1f / 60f;
		static int frames;
		public static float deltaTime {
			get { return FrameLength * timeScale; }
		}

		public static float time {
			get { return frames * FrameLength; }
		}

		public static float realtimeSinceStartup {
			get { return frames * FrameLength; }
		}

		public static int frameCount {
			get { return Engine.frameCount; }
		}

		public static float timeScale { get; set; } = 1f;

		internal static void Advance () {
			frames++;
		}

		internal static void Reset () {
			frames = 0;
			timeScale = 1f;
		}
	}
}
