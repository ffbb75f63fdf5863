// Stand-in for Unity's coroutine scheduler (UnityEngine): Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingFor;
		internal float resumeTime;
		internal int yieldFrame;
		internal bool endOfFrame;
		internal bool done;
	}

	static class Coroutines {
		static List<Coroutine> running = new List<Coroutine> ();

		internal static void Clear () {
			foreach (Coroutine co in running) co.done = true;
			running = new List<Coroutine> ();
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine co = new Coroutine ();
			co.owner = owner;
			co.root = routine;
			co.methodName = methodName;
			co.stack.Push (routine);
			running.Add (co);
			Step (co);
			return co;
		}

		static void Step (Coroutine co) {
			co.waitingFor = null;
			co.endOfFrame = false;
			while (!co.done) {
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogException (e);
					Finish (co);
					return;
				}
				if (co.done) return;
				if (!more) {
					co.stack.Pop ();
					if (co.stack.Count == 0) {
						Finish (co);
						return;
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null) {
					co.stack.Push (nested);
					continue;
				}
				Coroutine other = current as Coroutine;
				if (other != null && other.done) continue;
				co.yieldFrame = Engine.frameCount;
				if (current is WaitForEndOfFrame) co.endOfFrame = true;
				else if (current is WaitForSeconds) {
					co.waitingFor = current;
					co.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				} else co.waitingFor = current;
				return;
			}
		}

		static void Finish (Coroutine co) {
			co.done = true;
			running.Remove (co);
		}

		static bool Ready (Coroutine co) {
			if (co.endOfFrame || Engine.frameCount <= co.yieldFrame) return false;
			object w = co.waitingFor;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= co.resumeTime - 0.0001f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// Any other yielded value resumes the next frame; Unity's WaitForFixedUpdate, for one,
			// waits for the next physics step instead.
			return true;
		}

		internal static void Resume (bool endOfFrame) {
			foreach (Coroutine co in running.ToArray ()) {
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) {
					Finish (co);
					continue;
				}
				if (endOfFrame ? co.endOfFrame : Ready (co)) Step (co);
			}
		}

		internal static void StopByName (MonoBehaviour owner, string methodName) {
			foreach (Coroutine co in running.ToArray ())
				if (ReferenceEquals (co.owner, owner) && co.methodName == methodName) Finish (co);
		}

		internal static void StopByRoutine (MonoBehaviour owner, IEnumerator routine) {
			foreach (Coroutine co in running.ToArray ())
				if (ReferenceEquals (co.owner, owner) && co.root == routine) Finish (co);
		}

		internal static void Stop (Coroutine co) {
			if (co != null) Finish (co);
		}

		internal static void StopAll (MonoBehaviour owner) {
			foreach (Coroutine co in running.ToArray ())
				if (ReferenceEquals (co.owner, owner)) Finish (co);
		}
	}
}
