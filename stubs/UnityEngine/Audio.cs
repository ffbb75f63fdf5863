// Stand-in for Unity's AudioSource and ParticleSystem (UnityEngine): play state only, no device.
namespace UnityEngine {
	public sealed class AudioSource : Behaviour {
		[System.NonSerialized] bool playing;

		public bool playOnAwake { get; set; } = true;
		public bool isPlaying {
			get { return playing; }
		}

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}

	public sealed class ParticleSystem : Component {
		[System.NonSerialized] bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}
}
