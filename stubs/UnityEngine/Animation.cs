// Stand-in for Unity's Animation and AnimationState (UnityEngine): play state per clip name; clips do not move anything.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode {
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode {
		StopSameLayer = 0,
		StopAll = 4
	}

	public sealed class AnimationClip : Object {
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationState {
		public string name { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public AnimationClip clip { get; set; }

		public float time {
			get { return normalizedTime * length; }
			set { normalizedTime = length > 0f ? value / length : 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue (name, out s)) {
					s = new AnimationState { name = name, wrapMode = wrapMode };
					states[name] = s;
				}
				return s;
			}
		}

		public void AddClip (AnimationClip clip, string newName) {
			AnimationState s = this[newName];
			s.clip = clip;
			s.length = clip.length;
			s.wrapMode = clip.wrapMode;
		}

		public bool isPlaying {
			get {
				foreach (AnimationState s in states.Values)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying (string name) {
			AnimationState s;
			return states.TryGetValue (name, out s) && s.enabled;
		}

		public bool Play () {
			return Play (clip != null ? clip.name : "Default");
		}

		public bool Play (string animation) {
			return Play (animation, PlayMode.StopSameLayer);
		}

		public bool Play (string animation, PlayMode mode) {
			foreach (AnimationState other in states.Values) other.enabled = false;
			AnimationState s = this[animation];
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		public void Stop () {
			foreach (AnimationState s in states.Values) {
				s.enabled = false;
				s.normalizedTime = 0f;
			}
		}

		public void Stop (string name) {
			AnimationState s;
			if (!states.TryGetValue (name, out s)) return;
			s.enabled = false;
			s.normalizedTime = 0f;
		}

		public void Sample () {
		}

		public IEnumerator GetEnumerator () {
			return new List<AnimationState> (states.Values).GetEnumerator ();
		}
	}
}
