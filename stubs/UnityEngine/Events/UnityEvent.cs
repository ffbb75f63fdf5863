// Stand-in for Unity's UnityEvent and UnityEvent<T0> (UnityEngine.Events): serialized persistent calls, then runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	[Serializable]
	public abstract class UnityEventBase {
		[SerializeField] protected List<PersistentCall> m_PersistentCalls = new List<PersistentCall> ();
		[NonSerialized] protected List<Delegate> m_Calls = new List<Delegate> ();

		protected UnityEventBase () {
		}

		protected abstract Type EventArgType { get; }

		// Not a Unity API: what the editor's On Click list does. The scene builder wires a call to target.methodName,
		// with a fixed argument (string, int, float, bool or UnityEngine.Object) or none.
		public void AddPersistentListener (Object target, string methodName, object argument = null) {
			if (target == null) throw new ArgumentNullException ("target");
			PersistentCall call = new PersistentCall (target, methodName, argument);
			if (call.FindMethod (EventArgType) == null && argument == null && EventArgType != null) call.mode = PersistentListenerMode.EventDefined;
			if (call.FindMethod (EventArgType) == null) throw new ArgumentException ("No method " + target.GetType ().Name + "." + methodName + " takes " + (argument == null ? "no argument" : argument.GetType ().Name));
			m_PersistentCalls.Add (call);
		}

		protected void AddCall (Delegate call) {
			if (m_Calls == null) m_Calls = new List<Delegate> ();
			m_Calls.Add (call);
		}

		protected void RemoveCall (Delegate call) {
			// List.Remove drops only the first delegate equal to call, while Unity's
			// RemoveListener removes every registered listener with the same target and method.
			if (m_Calls != null) m_Calls.Remove (call);
		}

		public void RemoveAllListeners () {
			if (m_Calls != null) m_Calls.Clear ();
		}

		protected List<Delegate> PrepareInvoke (object eventArg) {
			foreach (PersistentCall call in m_PersistentCalls.ToArray ()) call.Invoke (EventArgType, eventArg);
			return m_Calls == null ? new List<Delegate> () : new List<Delegate> (m_Calls);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public UnityEvent () {
		}

		protected override Type EventArgType {
			get { return null; }
		}

		public void AddListener (UnityAction call) {
			AddCall (call);
		}

		public void RemoveListener (UnityAction call) {
			RemoveCall (call);
		}

		public void Invoke () {
			foreach (Delegate call in PrepareInvoke (null)) ((UnityAction)call) ();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public UnityEvent () {
		}

		protected override Type EventArgType {
			get { return typeof(T0); }
		}

		public void AddListener (UnityAction<T0> call) {
			AddCall (call);
		}

		public void RemoveListener (UnityAction<T0> call) {
			RemoveCall (call);
		}

		public void Invoke (T0 arg0) {
			foreach (Delegate call in PrepareInvoke (arg0)) ((UnityAction<T0>)call) (arg0);
		}
	}
}
