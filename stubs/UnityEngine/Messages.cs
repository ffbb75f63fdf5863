// Part of the Unity stand-in: calls Unity's messages (Awake, Start, Update...) by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Messages {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static MethodInfo FindMethod (Type type, string name, int parameterCount) {
			var key = (type, name, parameterCount);
			MethodInfo found;
			if (cache.TryGetValue (key, out found)) return found;
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (Flags)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					if (m.GetParameters ().Length == parameterCount) {
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		internal static bool Send (MonoBehaviour target, string name, params object[] args) {
			if (target == null) return false;
			MethodInfo m = FindMethod (target.GetType (), name, args.Length);
			if (m == null) return false;
			Call (target, m, args);
			return true;
		}

		internal static void Call (MonoBehaviour target, MethodInfo m, object[] args) {
			try {
				object result = m.Invoke (target, args.Length == 0 ? null : args);
				IEnumerator routine = result as IEnumerator;
				// Any message whose method returns an IEnumerator is started as a coroutine here,
				// while Unity lets only some messages, such as Start, run as coroutines.
				if (routine != null && !target.destroyed && target.gameObject.activeInHierarchy)
					Coroutines.Start (target, routine, null);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException ?? e);
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}
	}
}
