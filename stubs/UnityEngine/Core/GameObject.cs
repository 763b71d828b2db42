// Stand-in for the Unity engine (UnityEngine): GameObject - components, activity (OnEnable/OnDisable), layer, tag, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true, m_DontDestroy, m_Asset;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			m_Name = name ?? "";
			Engine.s_Objects.Add(this);
			Attach(new Transform());
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any string is accepted here, both by the tag setter and by CompareTag, unlike Unity,
		/// which reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Engine.SyncTree(this);
		}

		/// <summary>True for a prefab asset (Engine.CreatePrefab) and everything under it.</summary>
		internal bool IsAsset { get { return m_Transform.root.gameObject.m_Asset; } }

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Transform t) { m_Transform = t; return; }
			Engine.s_Components.Add(c);
			if (Engine.s_Building > 0) Engine.s_BuildCreated.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(RectTransform).IsAssignableFrom(type)) return RectTransform.Replace(this);
			if (type == typeof(Transform)) return m_Transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Sync(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (Component c in m_Components) if (c is T t) return t; return default(T); }
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (Component c in m_Components) if (c is T t) r.Add(t); return r.ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			Collect(m_Transform, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> into)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.m_Components) if (c is T x) into.Add(x);
			foreach (Transform child in t.m_Children.ToArray()) Collect(child, includeInactive, into);
		}

		/// <summary>The first active GameObject with that name, or with that path ("a/b/c": the last names of
		/// its path) - prefab assets are not searched.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy || go.IsAsset) continue;
				Transform t = go.m_Transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		/// <summary>Calls the named method (any access, one argument or none) on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool any = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && Engine.Send(c, methodName, value)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and no receiver is ever required, unlike Unity,
			// whose RequireReceiver logs an error when nothing in the hierarchy takes the message.
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
