// Part of the Unity stand-in: Instantiate's deep copy of a GameObject tree with references re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	static class Cloner {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate (Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if (source == null && sourceComponent != null) source = sourceComponent.gameObject;
			if (source == null) return CloneAsset (original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree (source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				Component from = pair.Key as Component;
				if (from != null) CopyFields (from, pair.Value, map, 0);
			}
			Transform t = copy.transform;
			Transform st = source.transform;
			if (parent != null) {
				if (position.HasValue || worldSpace) {
					Engine.Reparent (t, parent);
					t.position = position ?? st.position;
					t.rotation = rotation ?? st.rotation;
				} else Engine.Reparent (t, parent);
			} else {
				t.position = position ?? st.position;
				t.rotation = rotation ?? st.rotation;
			}
			Engine.Activated (copy);
			return sourceComponent != null ? map[sourceComponent] : copy;
		}

		static GameObject CopyTree (GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (source.name, true);
			copy.selfActive = source.selfActive;
			copy.layer = source.layer;
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.owner = copy;
				copy.components.Add (cc);
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)cc).selfEnabled = b.selfEnabled;
				map[c] = cc;
			}
			Engine.RootList ().Add (copy.transform);
			foreach (Transform child in source.transform.children) {
				if (child.destroyed) continue;
				GameObject cg = CopyTree (child.gameObject, map);
				Engine.Remove (Engine.RootList (), cg.transform);
				cg.transform.parentTransform = copy.transform;
				copy.transform.children.Add (cg.transform);
			}
			return copy;
		}

		static bool IsStandIn (Type t) {
			string ns = t.Namespace;
			return ns != null && (ns == "UnityEngine" || ns.StartsWith ("UnityEngine."));
		}

		static bool IsSystem (Type t) {
			string ns = t.Namespace;
			return ns != null && (ns == "System" || ns.StartsWith ("System.") || ns == "Microsoft" || ns.StartsWith ("Microsoft."));
		}

		static bool Serialized (FieldInfo f, bool standIn) {
			if (f.IsStatic || f.IsLiteral || f.IsDefined (typeof (NonSerializedAttribute), false)) return false;
			if (standIn) return true;
			if (f.IsInitOnly) return false;
			return f.IsPublic || f.IsDefined (typeof (SerializeField), false);
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map, int depth) {
			for (Type t = from.GetType (); t != null && t != typeof (object); t = t.BaseType) {
				bool standIn = IsStandIn (t);
				foreach (FieldInfo f in t.GetFields (Fields)) {
					if (!Serialized (f, standIn)) continue;
					object value;
					if (TryCopy (f.GetValue (from), f.FieldType, map, depth, out value)) f.SetValue (to, value);
				}
			}
		}

		static bool TryCopy (object value, Type declared, Dictionary<Object, Object> map, int depth, out object result) {
			result = value;
			// A null reference stays null here, whereas Unity's serializer has no null for a field
			// of a [Serializable] custom class and fills such a field with a new instance when it
			// copies.
			if (value == null) return !declared.IsValueType;
			Object uo = value as Object;
			if (uo != null || value is Object) {
				Object mapped;
				if (map.TryGetValue ((Object)value, out mapped)) result = mapped;
				return true;
			}
			Type type = value.GetType ();
			if (type.IsPrimitive || type.IsEnum || type.IsValueType || value is string) return true;
			if (value is Delegate || depth > 8) return false;
			if (type.IsArray) {
				Array source = (Array)value;
				Type element = type.GetElementType ();
				Array copy = Array.CreateInstance (element, source.Length);
				for (int i = 0; i < source.Length; i++) {
					object item;
					if (TryCopy (source.GetValue (i), element, map, depth + 1, out item)) copy.SetValue (item, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
				Type element = type.GetGenericArguments ()[0];
				IList copy = (IList)Activator.CreateInstance (type);
				foreach (object item in (IList)value) {
					object copied;
					copy.Add (TryCopy (item, element, map, depth + 1, out copied) ? copied : Default (element));
				}
				result = copy;
				return true;
			}
			if (type.IsDefined (typeof (SerializableAttribute), false) && !IsSystem (type)) {
				object copy = MakeInstance (type);
				CopyFields (value, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return false;
		}

		static object Default (Type t) {
			return t.IsValueType ? Activator.CreateInstance (t) : null;
		}

		static object MakeInstance (Type type) {
			ConstructorInfo ctor = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) return ctor.Invoke (null);
			return RuntimeHelpers.GetUninitializedObject (type);
		}

		static Object CloneAsset (Object original) {
			Material material = original as Material;
			if (material != null) {
				Material m = new Material (material);
				m.name = material.name + "(Clone)";
				return m;
			}
			Object copy = (Object)MakeInstance (original.GetType ());
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			map[original] = copy;
			CopyFields (original, copy, map, 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
