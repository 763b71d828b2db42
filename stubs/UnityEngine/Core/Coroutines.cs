// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions, and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A yield that waits while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// <summary>Nothing loads in the background here: an operation is done when it is returned.</summary>
	public class AsyncOperation : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_Method;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_Tick;
		internal bool m_Done;
	}

	internal static class Scheduler
	{
		sealed class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }

		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static readonly List<Timer> s_Timers = new List<Timer>();
		const float Eps = 1e-4f;

		internal static void Clear() { s_Running.Clear(); s_Timers.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next wait. A yielded IEnumerator runs nested at once; when it ends (or a
		/// yielded Coroutine ends) the waiting one goes on at once.</summary>
		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				Engine.s_Dispatch++;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); c.m_Done = true; return; }
				finally { Engine.EndDispatch(); }
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count > 0) continue;
					c.m_Done = true;
					foreach (Coroutine waiting in s_Running.ToArray())
						if (waiting.m_Wait == c && !waiting.m_Done) Advance(waiting);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				c.m_Tick = Engine.s_Tick;
				c.m_ResumeAt = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
				return;
			}
		}

		/// <summary>After Update (endOfFrame false): null and other yields wait one frame, WaitForSeconds until
		/// Time.time, a Coroutine until it ends. At the end of the frame: WaitForEndOfFrame.</summary>
		internal static void Tick(bool endOfFrame)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
				object w = c.m_Wait;
				bool ready;
				if (endOfFrame) ready = w is WaitForEndOfFrame;
				else if (w is WaitForEndOfFrame || c.m_Tick == Engine.s_Tick) ready = false;
				else if (w is WaitForSeconds) ready = Time.time + Eps >= c.m_ResumeAt;
				else if (w is Coroutine other) ready = other.m_Done;
				else ready = true;
				if (ready) Advance(c);
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Running) if (c.m_Owner == (object)owner && which(c)) c.m_Done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
		}

		/// <summary>Calls the methods whose time has come; a repeating one is due again repeatRate later.</summary>
		internal static void TickInvokes()
		{
			foreach (Timer t in s_Timers.ToArray())
			{
				if (t.owner.m_Destroyed) { s_Timers.Remove(t); continue; }
				if (Time.time + Eps < t.due) continue;
				if (t.repeat < 0f) s_Timers.Remove(t);
				else t.due += t.repeat;
				if (!Engine.Send(t.owner, t.method)) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
		}
	}
}
