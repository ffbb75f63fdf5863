// Stand-in for Unity's Animation and AnimationState (UnityEngine): play state per clip name; clips do not move anything.
using System;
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

	public sealed class AnimationClip : Object {
	}

	public sealed class AnimationState {
		public string name { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public AnimationClip clip { get; set; }
	}

	public sealed class Animation : Behaviour {
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		/// <summary>
		/// An unknown name creates a new state in this stub, while Unity returns null.
		/// </summary>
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
			this[newName].clip = clip;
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
			return clip != null && Play (clip.name);
		}

		public bool Play (string animation) {
			foreach (AnimationState other in states.Values) other.enabled = false;
			this[animation].enabled = true;
			// Always returns true in this stub, while Unity returns false when no clip has that
			// name.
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
	}
}
