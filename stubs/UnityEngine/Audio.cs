// Stand-in for Unity's AudioSource, AudioClip and ParticleSystem (UnityEngine): play state only, no device.
namespace UnityEngine {
	public sealed class AudioClip : Object {
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour {
		[System.NonSerialized] bool playing;

		public AudioClip clip { get; set; }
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
