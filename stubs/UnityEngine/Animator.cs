// Stand-in for Unity's Animator (UnityEngine): parameters kept by name; no state machine runs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object> ();
		[NonSerialized] string playing;

		public float speed { get; set; } = 1f;

		public void SetBool (string name, bool value) {
			parameters[name] = value;
		}

		public bool GetBool (string name) {
			object v;
			return parameters.TryGetValue (name, out v) && v is bool && (bool)v;
		}

		public void SetFloat (string name, float value) {
			parameters[name] = value;
		}

		public float GetFloat (string name) {
			object v;
			return parameters.TryGetValue (name, out v) && v is float ? (float)v : 0f;
		}

		public void SetInteger (string name, int value) {
			parameters[name] = value;
		}

		public int GetInteger (string name) {
			object v;
			return parameters.TryGetValue (name, out v) && v is int ? (int)v : 0;
		}

		public void SetTrigger (string name) {
			parameters[name] = true;
		}

		public void ResetTrigger (string name) {
			parameters[name] = false;
		}

		public void Play (string stateName) {
			playing = stateName;
		}

		public void Play (string stateName, int layer) {
			playing = stateName;
		}

		public void Play (string stateName, int layer, float normalizedTime) {
			playing = stateName;
		}
	}
}
