// Stand-in for Unity's Time (UnityEngine): a fixed 1/60 s per frame of game and real time.
namespace UnityEngine {
	public static class Time {
		const float FrameLength = 1f / 60f;
		static int frames;

		public static float deltaTime {
			get { return FrameLength; }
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

		internal static void Advance () {
			frames++;
		}

		internal static void Reset () {
			frames = 0;
		}
	}
}
