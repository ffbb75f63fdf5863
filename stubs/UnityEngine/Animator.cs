// Stand-in for Unity's Animator (UnityEngine): parameters kept by name; no state machine runs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public void SetBool (string name, bool value) {
			parameters[name] = value;
		}

		/// <summary>
		/// An unknown name gives false silently here; Unity also logs a warning.
		/// </summary>
		public bool GetBool (string name) {
			object v;
			return parameters.TryGetValue (name, out v) && v is bool && (bool)v;
		}
	}
}
