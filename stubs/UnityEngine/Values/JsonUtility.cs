// Stand-in for the Unity engine (UnityEngine): JsonUtility, Unity's rules for which fields are written and read; Newtonsoft.Json does the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Serialized fields: public ones not marked [NonSerialized], and private ones marked [SerializeField]; base class
	/// fields first; no properties. A field's type must be a primitive, string, enum (stored as its number), a
	/// [Serializable] class or struct, or an array or List of those. Engine objects, dictionaries and other
	/// types are skipped. A null string, class, array or list is written as "", default values, [] and [].
	/// Reading leaves fields whose keys are missing as they are.
	/// </summary>
	public static class JsonUtility
	{
		const int MaxDepth = 10;

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			JObject o = WriteObject(obj, 0);
			if (!prettyPrint) return o.ToString(Formatting.None);
			var sw = new StringWriter();
			using (var w = new JsonTextWriter(sw) { Formatting = Formatting.Indented, Indentation = 4 })
				o.WriteTo(w);
			return sw.ToString();
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			object obj = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			ReadObject(Parse(json), obj, 0);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
			ReadObject(Parse(json), objectToOverwrite, 0);
		}

		static JObject Parse(string json)
		{
			try { return JObject.Parse(json); }
			catch (JsonReaderException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}

		/// <summary>The fields Unity serializes (public and not [NonSerialized], or [SerializeField]; not readonly),
		/// base class first, of any field type. Engine base classes (Object, Component, MonoBehaviour,
		/// ScriptableObject) contribute none. JsonUtility writes those of them whose type it supports.</summary>
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				if (t.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(t)) break;
				chain.Insert(0, t);
			}
			var result = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool wanted = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
					if (wanted && !f.IsInitOnly) result.Add(f);
				}
			return result;
		}

		static bool IsSerializableType(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0;
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		/// <summary>0 skipped, 1 plain value, 2 nested object, 3 array, 4 list.</summary>
		static int Kind(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return 1;
			if (t.IsArray) return t.GetArrayRank() == 1 && ElementKind(t.GetElementType()) ? 3 : 0;
			if (IsList(t)) return ElementKind(t.GetGenericArguments()[0]) ? 4 : 0;
			if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return 0;
			return IsSerializableType(t) ? 2 : 0;
		}

		static bool ElementKind(Type t) { int k = Kind(t); return k == 1 || k == 2; }

		static JObject WriteObject(object obj, int depth)
		{
			var o = new JObject();
			if (depth > MaxDepth) return o;
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
				if (Kind(f.FieldType) != 0) o[f.Name] = WriteValue(f.GetValue(obj), f.FieldType, depth);
			return o;
		}

		static JToken WriteValue(object v, Type t, int depth)
		{
			switch (Kind(t))
			{
				case 1:
					if (t.IsEnum) return new JValue(Convert.ToInt64(v));
					return new JValue(v ?? "");
				case 2:
					return WriteObject(v ?? Activator.CreateInstance(t, true), depth + 1);
				default:
					var a = new JArray();
					if (v == null) return a;
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					foreach (object e in (IEnumerable)v) a.Add(WriteValue(e, et, depth + 1));
					return a;
			}
		}

		static void ReadObject(JObject o, object obj, int depth)
		{
			if (depth > MaxDepth) return;
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
			{
				JToken tok = o[f.Name];
				if (tok == null || tok.Type == JTokenType.Null || Kind(f.FieldType) == 0) continue;
				f.SetValue(obj, ReadValue(tok, f.FieldType, f.GetValue(obj), depth));
			}
		}

		static object ReadValue(JToken tok, Type t, object current, int depth)
		{
			switch (Kind(t))
			{
				case 1:
					if (t.IsEnum) return Enum.ToObject(t, tok.ToObject<long>());
					return tok.ToObject(t);
				case 2:
					object target = current ?? Activator.CreateInstance(t, true);
					if (tok is JObject jo) ReadObject(jo, target, depth + 1);
					return target;
				default:
					if (!(tok is JArray arr)) return current;
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					IList items = t.IsArray ? (IList)Array.CreateInstance(et, arr.Count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < arr.Count; i++)
					{
						object e = ReadValue(arr[i], et, null, depth + 1);
						if (t.IsArray) items[i] = e; else items.Add(e);
					}
					return items;
			}
		}
	}
}
