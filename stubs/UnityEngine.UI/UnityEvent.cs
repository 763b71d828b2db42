// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): UnityAction delegates and UnityEvents with persistent (inspector) and runtime listener lists.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// An inspector listener: a method, by name, of an Object. Instantiate copies it with the target mapped to the clone.
	[Serializable]
	internal class PersistentCall
	{
		public Object target;
		public string methodName;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		// Runtime listeners: never serialized or cloned, as in Unity.
		[NonSerialized] List<Delegate> m_Calls;

		List<Delegate> Calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

		protected void AddCall(Delegate call) { Calls.Add(call); }

		protected void RemoveCall(Delegate call) { Calls.RemoveAll(c => Equals(c, call)); }

		// Removes the runtime listeners; persistent ones stay, as in Unity.
		public void RemoveAllListeners() { Calls.Clear(); }

		internal void AddPersistentCall(Delegate call)
		{
			if (!(call.Target is Object target)) throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object.");
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
		}

		// The listeners to call now: persistent ones first, then a snapshot of the runtime ones (listeners added or
		// removed while invoking count from the next Invoke). Null listeners and those of destroyed objects are skipped.
		protected List<T> Targets<T>() where T : Delegate
		{
			var list = new List<T>();
			ParameterInfo[] ps = typeof(T).GetMethod("Invoke").GetParameters();
			Type[] types = Array.ConvertAll(ps, p => p.ParameterType);
			if (m_PersistentCalls != null)
				foreach (PersistentCall p in m_PersistentCalls)
				{
					if (p.target == null) continue;
					for (Type t = p.target.GetType(); t != null; t = t.BaseType)
					{
						MethodInfo m = t.GetMethod(p.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
						if (m != null) { list.Add((T)m.CreateDelegate(typeof(T), p.target)); break; }
					}
				}
			foreach (Delegate d in Calls)
				if (d != null && !(d.Target is Object o && o == null)) list.Add((T)d);
			return list;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke() { foreach (UnityAction a in Targets<UnityAction>()) a(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Targets<UnityAction<T0>>()) a(arg0); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
	}
}

namespace UnityEditor.Events
{
	using UnityEngine.Events;

	// Unity's editor call for adding an inspector (persistent) listener; the host wires scenes and prefabs with it,
	// so that Instantiate'd copies call their own copy of the target.
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.AddPersistentCall(call); }
	}
}
