// Stand-in for Unity's ExecuteEvents (UnityEngine.EventSystems): sends an event to the handlers on an object or its nearest parent.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	public static class ExecuteEvents {
		public delegate void EventFunction<T1> (T1 handler, BaseEventData eventData);

		static List<T> Handlers<T> (GameObject target) {
			List<T> list = new List<T> ();
			foreach (Component c in target.GetComponents<Component> ()) {
				Behaviour b = c as Behaviour;
				if (c is T && (b == null || b.isActiveAndEnabled)) list.Add ((T)(object)c);
			}
			return list;
		}

		// Every active, enabled T on target gets the event; an exception in one is logged and the others go on.
		public static bool Execute<T> (GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			if (target == null) return false;
			List<T> handlers = Handlers<T> (target);
			foreach (T handler in handlers) {
				try {
					functor (handler, eventData);
				} catch (Exception e) {
					Debug.LogException (e);
				}
			}
			return handlers.Count > 0;
		}

		public static GameObject GetEventHandler<T> (GameObject root) where T : IEventSystemHandler {
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent) {
				if (Handlers<T> (t.gameObject).Count > 0) return t.gameObject;
			}
			return null;
		}

		public static GameObject ExecuteHierarchy<T> (GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
			GameObject handler = GetEventHandler<T> (root);
			Execute (handler, eventData, callbackFunction);
			return handler;
		}
	}
}
