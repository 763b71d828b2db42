// Stand-in for the Unity engine (UnityEngine): Component, Behaviour (enabled), MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken, m_EnableSent;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.m_Transform; } }
		public override string name { get { return m_GameObject != null ? m_GameObject.name : m_Name; } set { if (m_GameObject != null) m_GameObject.name = value; else m_Name = value; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		/// <summary>Engine components react here to being enabled/disabled (the game's get OnEnable/OnDisable).</summary>
		internal virtual void EngineEnable(bool enabled) { }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; Engine.Sync(this); }
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		/// <summary>Runs the coroutine to its first yield at once; it stops when the GameObject is deactivated or destroyed.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Scheduler.Start(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			Coroutine c = StartCoroutine(e);
			if (c != null) c.m_Method = methodName;
			return c;
		}
		public void StopAllCoroutines() { Scheduler.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>
	/// Unity warns when a ScriptableObject is created with new and wants
	/// ScriptableObject.CreateInstance; this stub has no CreateInstance and gives no warning.
	/// </summary>
	public class ScriptableObject : Object
	{
	}
}
