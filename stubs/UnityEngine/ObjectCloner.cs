// Part of the Unity engine stand-in: Instantiate's copy of an object tree, references inside the tree re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// A GameObject or component: the whole tree of its GameObject is copied and the matching copy returned.
		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(go, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component source && !(source is Transform))
				{
					CopyFields(source, pair.Value, source.GetType(), typeof(Component), map, 0);
				}
			}
			copy.name = go.name + "(Clone)";
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			else
			{
				copy.transform.localPosition = go.transform.position;
				copy.transform.localRotation = go.transform.rotation;
				copy.m_InScene = true;
				SceneManagement.SceneManager.s_Roots.Add(copy.transform);
				PlayerLoop.Refresh(copy);
			}
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.m_ActiveSelf = source.activeSelf;
			Transform from = source.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform))
				{
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
					map[c] = cc;
				}
			}
			foreach (Transform child in from.m_Children)
			{
				CopyTree(child.gameObject, map).transform.SetParentQuiet(to);
			}
			return copy;
		}

		// Copies the fields declared from type down to (not including) stop; [NonSerialized], readonly and delegate
		// fields are left as the new object's constructor made them.
		private static void CopyFields(object source, object target, Type type, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(target, CloneValue(f.GetValue(source), map, depth));
					}
				}
			}
		}

		// Objects inside the tree map to their copies; arrays and lists are copied element-wise;
		// [Serializable] plain classes are copied by value, as Unity serializes them.
		private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array:
					var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
					{
						copy.SetValue(CloneValue(array.GetValue(i), map, depth), i);
					}
					return copy;
			}
			Type type = value.GetType();
			if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					copy.Add(CloneValue(item, map, depth));
				}
				return copy;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && !(type.Namespace ?? "").StartsWith("System"))
			{
				ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				object copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, type, typeof(object), map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
