// Stand-in for the Unity engine (UnityEngine): Resources - data assets read from <output>/Resources/<path>.json, blank placeholders for the missing art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>A data asset (&lt;path&gt;.json naming its ScriptableObject class in "m_Script") if the file exists,
		/// else a blank placeholder when an art type is asked for, else null. The same object comes back each time.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Root, path + ".json");
			if (File.Exists(file))
			{
				if (!s_Cache.TryGetValue(path, out Object data) || data == null) data = s_Cache[path] = LoadData(file, path);
				return systemTypeInstance.IsInstanceOfType(data) ? data : null;
			}
			string key = path + "|" + systemTypeInstance.Name;
			if (s_Cache.TryGetValue(key, out Object art) && art != null) return art;
			art = Placeholder(systemTypeInstance);
			if (art == null) return null;
			art.name = Path.GetFileName(path);
			return s_Cache[key] = art;
		}

		static Object Placeholder(Type t)
		{
			if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
			if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(2, 2);
			if (t == typeof(Material)) return new Material(Shader.Find("Standard"));
			if (t == typeof(Font)) return new Font();
			if (t == typeof(AudioClip)) return new AudioClip();
			return null;
		}

		static Object LoadData(string file, string path)
		{
			string json = File.ReadAllText(file);
			string script = (string)JObject.Parse(json)["m_Script"];
			// A prefab whose art is missing: a blank GameObject asset with the game components the data names.
			if (script == "GameObject")
			{
				GameObject prefab = Engine.CreatePrefab(Path.GetFileName(path));
				foreach (JToken component in (JArray)JObject.Parse(json)["components"] ?? new JArray())
					prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType((string)component)).First(t => t != null));
				return prefab;
			}
			Type type = script == null ? null : FindClass(script);
			if (type == null) { Debug.LogError("Resources: no ScriptableObject class '" + script + "' for " + path); return null; }
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = Path.GetFileName(path);
			JsonUtility.FromJsonOverwrite(json, so);
			Engine.Send(so, "Awake");
			Engine.Send(so, "OnEnable");
			return so;
		}

		static Type FindClass(string name)
		{
			if (s_Classes.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract)
						return s_Classes[name] = t;
			}
			return null;
		}

		/// <summary>The data assets under the folder (subfolders too) that are of type T.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var result = new List<T>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return result.ToArray();
			var files = new List<string>(Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
				if (Load(rel.Substring(0, rel.Length - 5), typeof(T)) is T t) result.Add(t);
			}
			return result.ToArray();
		}

		/// <summary>The asset is dropped (it compares equal to null); the next Load reads it again.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			if ((object)assetToUnload == null) return;
			foreach (string k in new List<string>(s_Cache.Keys))
				if ((object)s_Cache[k] == assetToUnload) s_Cache.Remove(k);
			assetToUnload.m_Destroyed = true;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset()
		{
			foreach (Object o in s_Cache.Values) if ((object)o != null) o.m_Destroyed = true;
			s_Cache.Clear();
		}
	}
}
