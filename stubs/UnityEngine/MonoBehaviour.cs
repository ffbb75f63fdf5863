// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines, Invoke, and the life-cycle bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool enableSent;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (routine == null) return null;
			if (!CanRunCoroutine ()) return null;
			return Coroutines.Start (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine (methodName, null);
		}

		public Coroutine StartCoroutine (string methodName, object value) {
			if (!CanRunCoroutine ()) return null;
			MethodInfo m = Messages.FindMethod (GetType (), methodName, value == null ? 0 : 1);
			if (m == null) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result;
			try {
				result = m.Invoke (this, value == null && m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine == null) return null;
			return Coroutines.Start (this, routine, methodName);
		}

		bool CanRunCoroutine () {
			if (destroyed || owner == null) return false;
			if (!owner.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return false;
			}
			return true;
		}

		public void StopCoroutine (string methodName) {
			Coroutines.StopByName (this, methodName);
		}

		public void StopCoroutine (IEnumerator routine) {
			Coroutines.StopByRoutine (this, routine);
		}

		public void StopCoroutine (Coroutine routine) {
			Coroutines.Stop (routine);
		}
	}
}
