// Stand-in for Unity's Screen, SystemInfo and QualitySettings (UnityEngine): a 1280 x 720 screen at 160 dpi.
namespace UnityEngine {
	public static class Screen {
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}

		public static float dpi {
			get { return 160f; }
		}
	}

	public static class SystemInfo {
		public static int systemMemorySize {
			get { return 4096; }
		}
	}

	public static class QualitySettings {
		public static int masterTextureLimit { get; set; }
	}
}
