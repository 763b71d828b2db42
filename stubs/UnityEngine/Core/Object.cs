// Stand-in for the Unity engine (UnityEngine): Object - names, instance ids, "== null" once destroyed, Destroy, DontDestroyOnLoad, Instantiate, FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = ++s_NextId;
		internal string m_Name = "";
		internal bool m_Destroyed, m_DestroyPending;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		internal void NewId() { m_Id = ++s_NextId; m_Destroyed = m_DestroyPending = false; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_Destroyed; }
		public override int GetHashCode() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Inside a frame (or while the engine runs game code) the object goes at the end of the frame;
		/// called by the host between frames it goes at once.</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }

		/// <summary>Keeps a root GameObject (or the GameObject of a component) across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.m_DontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		/// <summary>Components (or GameObjects) on active GameObjects of the scene and of DontDestroyOnLoad, in
		/// creation order. Prefab assets and inactive objects are left out.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy || go.IsAsset) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		/// <summary>Copy of a non-scene asset (Material, Texture...), used by Instantiate.</summary>
		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.NewId(); return o; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
