// Stand-in for Unity's serialized UnityEvent entry (UnityEngine.Events): target, method name and its fixed argument.
using System;
using System.Reflection;

namespace UnityEngine.Events {
	public enum PersistentListenerMode {
		EventDefined,
		Void,
		Object,
		Int,
		Float,
		String,
		Bool
	}

	[Serializable]
	public class PersistentCall {
		public Object target;
		public string methodName;
		public PersistentListenerMode mode = PersistentListenerMode.Void;
		public Object objectArgument;
		public int intArgument;
		public float floatArgument;
		public string stringArgument;
		public bool boolArgument;

		public PersistentCall () {
		}

		public PersistentCall (Object target, string methodName, object argument) {
			this.target = target;
			this.methodName = methodName;
			if (argument == null) {
				mode = PersistentListenerMode.Void;
			} else if (argument is Object) {
				mode = PersistentListenerMode.Object;
				objectArgument = (Object)argument;
			} else if (argument is int) {
				mode = PersistentListenerMode.Int;
				intArgument = (int)argument;
			} else if (argument is float || argument is double) {
				mode = PersistentListenerMode.Float;
				floatArgument = Convert.ToSingle (argument);
			} else if (argument is string) {
				mode = PersistentListenerMode.String;
				stringArgument = (string)argument;
			} else if (argument is bool) {
				mode = PersistentListenerMode.Bool;
				boolArgument = (bool)argument;
			} else {
				throw new ArgumentException ("A persistent call's argument must be a string, int, float, bool or UnityEngine.Object, not " + argument.GetType ());
			}
		}

		public object argument {
			get {
				switch (mode) {
				case PersistentListenerMode.Object: return objectArgument;
				case PersistentListenerMode.Int: return intArgument;
				case PersistentListenerMode.Float: return floatArgument;
				case PersistentListenerMode.String: return stringArgument;
				case PersistentListenerMode.Bool: return boolArgument;
				default: return null;
				}
			}
		}

		bool Takes (ParameterInfo[] ps, Type eventArgType) {
			switch (mode) {
			case PersistentListenerMode.Void: return ps.Length == 0;
			case PersistentListenerMode.EventDefined: return ps.Length == 1 && eventArgType != null && ps[0].ParameterType.IsAssignableFrom (eventArgType);
			}
			if (ps.Length != 1) return false;
			Type p = ps[0].ParameterType;
			if (mode == PersistentListenerMode.Object) return objectArgument == null ? typeof(Object).IsAssignableFrom (p) : p.IsInstanceOfType (objectArgument);
			return p == argument.GetType ();
		}

		// The method named, any access, base types too, whose parameters fit the mode (eventArgType: a UnityEvent<T0>'s T0).
		public MethodInfo FindMethod (Type eventArgType) {
			if (target == null || string.IsNullOrEmpty (methodName)) return null;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType (); t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (flags)) {
					if (m.Name == methodName && Takes (m.GetParameters (), eventArgType)) return m;
				}
			}
			return null;
		}

		/// <summary>
		/// When no method fits, this throws MissingMethodException and the rest of the event's
		/// persistent calls do not run, whereas Unity leaves a call it cannot bind out of the event
		/// without throwing.
		/// </summary>
		public void Invoke (Type eventArgType, object eventArg) {
			if (target == null) return;
			MethodInfo m = FindMethod (eventArgType);
			if (m == null) throw new MissingMethodException (target.GetType ().Name, methodName);
			object[] args = null;
			if (m.GetParameters ().Length == 1) args = new object[] { mode == PersistentListenerMode.EventDefined ? eventArg : argument };
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
