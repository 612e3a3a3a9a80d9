// Part of the Unity engine stand-in: builds a prefab template from its JSON file in Resources/ (the format: README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		// Placeholder assets by type and name, shared as Unity shares one asset.
		private static readonly Dictionary<(Type, string), Object> s_Placeholders = new Dictionary<(Type, string), Object>();

		// Objects and components first, then their fields, so "@Path" may point anywhere in the prefab.
		internal static GameObject Read(string json, string defaultName)
		{
			var pending = new List<(object, JObject)>();
			GameObject root = Build(JObject.Parse(json), null, defaultName, pending);
			foreach ((object target, JObject fields) in pending)
			{
				SetMembers(target, fields, root);
			}
			return root;
		}

		private static GameObject Build(JObject j, Transform parent, string defaultName, List<(object, JObject)> pending)
		{
			var go = new GameObject((string)j["name"] ?? defaultName, false);
			go.m_ActiveSelf = (bool?)j["active"] ?? true;
			Transform t = go.transform;
			if (parent != null)
			{
				t.SetParentQuiet(parent);
			}
			t.localPosition = j["position"] is JArray p ? ToVector3(p) : Vector3.zero;
			t.localEulerAngles = j["rotation"] is JArray r ? ToVector3(r) : Vector3.zero;
			t.localScale = j["scale"] is JArray s ? ToVector3(s) : Vector3.one;
			if (j["components"] is JObject components)
			{
				foreach (JProperty entry in components.Properties())
				{
					Type type = FindType(entry.Name);
					if (type == null)
					{
						Debug.LogWarning($"Prefab {defaultName}: no component type {entry.Name}");
						continue;
					}
					Component c = type == typeof(Transform) ? t : (Component)Activator.CreateInstance(type, true);
					if (c != t)
					{
						go.Attach(c);
					}
					if (entry.Value is JObject fields)
					{
						pending.Add((c, fields));
					}
				}
			}
			if (j["children"] is JArray children)
			{
				foreach (JObject child in children)
				{
					Build(child, t, "GameObject", pending);
				}
			}
			return go;
		}

		// By field name (any access, inherited too), else by settable property.
		private static void SetMembers(object target, JObject fields, GameObject root)
		{
			foreach (JProperty entry in fields.Properties())
			{
				try
				{
					FieldInfo field = null;
					// Unity's serializer would fill only public or [SerializeField] fields, never
					// properties or [NonSerialized] fields; none of these limits apply here.
					for (Type t = target.GetType(); field == null && t != null; t = t.BaseType)
					{
						field = t.GetField(entry.Name, Members | BindingFlags.DeclaredOnly);
					}
					PropertyInfo property = field == null ? target.GetType().GetProperty(entry.Name, Members) : null;
					if (field != null)
					{
						field.SetValue(target, Convert(entry.Value, field.FieldType, root));
					}
					else if (property != null && property.CanWrite)
					{
						property.SetValue(target, Convert(entry.Value, property.PropertyType, root));
					}
					else
					{
						Debug.LogWarning($"Prefab {root.name}: {target.GetType().Name} has no member {entry.Name}");
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning($"Prefab {root.name}: {target.GetType().Name}.{entry.Name}: {e.Message}");
				}
			}
		}

		private static object Convert(JToken value, Type type, GameObject root)
		{
			Type element = type.IsArray ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			switch (value)
			{
				case JValue v when v.Type == JTokenType.Null:
					return null;
				case JArray a when type == typeof(Vector3):
					return ToVector3(a);
				case JValue v when type == typeof(Color):
					uint c = uint.Parse(((string)v).TrimStart('#').PadRight(8, 'F'), NumberStyles.HexNumber);
					return new Color((c >> 24) / 255f, (c >> 16 & 255) / 255f, (c >> 8 & 255) / 255f, (c & 255) / 255f);
				case JValue v when type.IsEnum:
					return Enum.Parse(type, (string)v, true);
				case JValue v when typeof(Object).IsAssignableFrom(type):
					return ToObject((string)v, type, root);
				case JArray a when element != null:
					var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
					foreach (JToken item in a)
					{
						list.Add(Convert(item, element, root));
					}
					if (!type.IsArray)
					{
						return list;
					}
					var array = Array.CreateInstance(element, list.Count);
					list.CopyTo(array, 0);
					return array;
			}
			return value.ToObject(type);
		}

		// "@" is the root, "@A/B" the object at that path; a plain name is a blank placeholder asset.
		private static Object ToObject(string text, Type type, GameObject root)
		{
			if (text.StartsWith("@"))
			{
				Transform t = text.Length == 1 ? root.transform : root.transform.Find(text.Substring(1));
				if (t == null)
				{
					Debug.LogWarning($"Prefab {root.name}: no object at {text}");
					return null;
				}
				return type == typeof(GameObject) ? t.gameObject : t.GetComponent(type);
			}
			if (!s_Placeholders.TryGetValue((type, text), out Object asset))
			{
				asset = type == typeof(GameObject) ? new GameObject(text, false) : (Object)Activator.CreateInstance(type, true);
				asset.name = text;
				s_Placeholders[(type, text)] = asset;
			}
			return asset;
		}

		private static Vector3 ToVector3(JArray a) => new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0);

		// A component class by simple name, in any loaded assembly.
		private static Type FindType(string name)
		{
			if (!s_Types.TryGetValue(name, out Type found))
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					found ??= Array.Find(types, t => t != null && t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t));
				}
				if (found != null)
				{
					s_Types[name] = found;
				}
			}
			return found;
		}
	}
}
