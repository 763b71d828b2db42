// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy by Unity's serialization rules, and the blank objects that stand for unset inspector references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)New(so.GetType());
				CopySerialized(so, copy, map, 0);
				copy.name = so.name + "(Clone)";
				Engine.Send(copy, "Awake");
				Engine.Send(copy, "OnEnable");
				return copy;
			}
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (root == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			if (root.IsAsset) FillTree(root);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(root, parent, map, pairs);
			foreach (var p in pairs) CopySerialized(p.Key, p.Value, map, 0);
			clone.name = root.name + "(Clone)";
			Transform t = clone.transform;
			if (parent == null || worldSpace)
			{
				t.position = position ?? root.transform.position;
				t.rotation = rotation ?? root.transform.rotation;
			}
			Engine.SyncTree(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var dst = new GameObject(src.m_Name) { layer = src.layer, tag = src.tag, m_Active = src.m_Active };
			if (src.m_Transform is RectTransform) RectTransform.Replace(dst);
			map[src] = dst;
			map[src.m_Transform] = dst.m_Transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, dst.m_Transform));
			if (parent != null) { dst.m_Transform.m_Parent = parent; parent.m_Children.Add(dst.m_Transform); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				var n = (Component)New(c.GetType());
				dst.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.m_Transform.m_Children) CloneTree(child.gameObject, dst.m_Transform, map, pairs);
			return dst;
		}

		static object New(Type t)
		{
			return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>The fields Unity serializes, declared by this type: public and not [NonSerialized], or
		/// [SerializeField]; not readonly; of a type Unity can store.</summary>
		static FieldInfo[] Fields(Type t)
		{
			if (s_Fields.TryGetValue(t, out FieldInfo[] fs)) return fs;
			var list = new List<FieldInfo>();
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute), false) : f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Storable(f.FieldType, true))
					list.Add(f);
			return s_Fields[t] = list.ToArray();
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Storable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Storable(t.GetElementType(), false);
			if (IsList(t)) return allowCollection && Storable(t.GetGenericArguments()[0], false);
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopySerialized(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in Fields(t)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		/// <summary>Object references into the cloned hierarchy point at the clones, other Object references stay;
		/// arrays, lists and [Serializable] classes are copied (depth-limited as in Unity).</summary>
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Object).Assembly)) return v;
			if (depth > 10) return null;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList l && IsList(t))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in l) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			object r = New(t);
			CopySerialized(v, r, map, depth + 1);
			return r;
		}

		// ---- inspector references ----

		static void FillTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) FillReferences(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) FillTree(t.gameObject);
		}

		/// <summary>For a game component: each serialized field of an engine type that is still null gets a blank
		/// object of that type (components on a child GameObject named after the field).</summary>
		internal static void FillReferences(Component c)
		{
			Assembly engine = typeof(Object).Assembly;
			if (c.m_Destroyed) return;
			for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
				foreach (FieldInfo f in Fields(t))
					if (f.GetValue(c) == null)
					{
						object v = Blank(f.FieldType, c, f.Name);
						if (v != null) f.SetValue(c, v);
					}
		}

		static object Blank(Type t, Component owner, string name)
		{
			if (t.Assembly != typeof(Object).Assembly || t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || t.IsAbstract
				|| !typeof(Object).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t)
				|| t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
				return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// The blank is a real new GameObject, child of the owner and named after the
				// field, so it will show up in searches and child enumerations, unlike a null
				// reference in Unity.
				var go = new GameObject(name) { layer = owner.gameObject.layer };
				go.transform.SetParent(owner.transform, false);
				if (t == typeof(GameObject)) return go;
				Component blank = go.GetComponent(t) ?? go.AddComponent(t);
				// A blank UI stand-in has no size, so it never catches a tap meant for the scene's real objects.
				RectTransform rect = go.transform as RectTransform;
				if (rect != null) rect.sizeDelta = Vector2.zero;
				return blank;
			}
			Object o;
			// A blank Sprite or texture is a new 2x2 Texture2D. A Material gets a shader named
			// "Standard", and another engine Object gets its parameterless constructor; a type
			// with none stays null.
			if (t == typeof(Sprite)) o = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
			else if (t.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(2, 2);
			else if (t == typeof(Material)) o = new Material(Shader.Find("Standard"));
			else if (t.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(t);
			else return null;
			o.name = name;
			return o;
		}
	}
}
