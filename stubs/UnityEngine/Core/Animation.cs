// Stand-in for the Unity engine (UnityEngine): Animator (keeps its parameters, plays nothing) and the legacy Animation, whose clips run over their length and fire their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> m_Params = new Dictionary<int, float>();

		public float speed { get; set; } = 1f;

		/// <summary>A stable 32-bit hash (FNV-1a) of the name.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			return (int)h;
		}

		float Get(int id) { return m_Params.TryGetValue(id, out float v) ? v : 0f; }
		public float GetFloat(string name) { return Get(StringToHash(name)); }
		public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
		public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Params[id] = value; }
		public bool GetBool(string name) { return Get(StringToHash(name)) != 0f; }
		public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value ? 1f : 0f; }
		public void SetBool(int id, bool value) { m_Params[id] = value ? 1f : 0f; }
		/// <summary>
		/// Nothing here consumes a trigger, unlike Unity, where a transition resets it, so it stays
		/// set until ResetTrigger.
		/// </summary>
		public void SetTrigger(string name) { SetBool(name, true); }
		public void SetTrigger(int id) { SetBool(id, true); }
		public void ResetTrigger(string name) { SetBool(name, false); }
	}

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public int intParameter;
		public float floatParameter;
		public string stringParameter = "";
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		[SerializeField] List<AnimationEvent> m_Events = new List<AnimationEvent>();

		/// <summary>Settable here (there are no curves): the host gives each clip its length.</summary>
		public float length { get { return m_Length; } set { m_Length = value; } }
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events = new List<AnimationEvent>(value); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public class AnimationState
	{
		internal bool m_Fresh;
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float length { get { return clip.length; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public bool enabled { get; set; }
	}

	/// <summary>Legacy animation: Play(name) runs that clip from the state's time at its speed (backwards when the
	/// speed is negative) until it passes its end, sending each event it passes to the GameObject.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] bool m_PlayAutomatically = true;
		List<AnimationState> m_States;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

		List<AnimationState> States
		{
			get
			{
				if (m_States != null) return m_States;
				m_States = new List<AnimationState>();
				for (int i = 0; i < m_Clips.Count; i++) m_States.Add(new AnimationState { clip = m_Clips[i], name = m_Names[i] });
				return m_States;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Clips.Add(clip);
			m_Names.Add(newName);
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState { clip = clip, name = newName });
			if (m_Clip == null) m_Clip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = States.Find(x => x.name == name);
				if (s == null && m_Clip != null && m_Clip.name == name) { AddClip(m_Clip, name); s = States.Find(x => x.name == name); }
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return States.Exists(s => s.enabled); } }

		public bool Play() { return m_Clip != null && Play(m_Clip.name); }
		/// <summary>Stops the other clips; the state keeps its time (set it first to start elsewhere).</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in States) if (o != s && o.enabled) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) { s.enabled = true; s.m_Fresh = true; }
			return true;
		}
		public void Stop() { foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; } }

		internal override void EngineEnable(bool on)
		{
			if (on && m_PlayAutomatically && m_Clip != null) Play();
			if (!on) Stop();
		}

		internal void Tick(float dt)
		{
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled) continue;
				float from = s.time, to = from + dt * s.speed, len = s.length;
				bool fresh = s.m_Fresh, end = s.speed >= 0f ? to >= len : to <= 0f;
				s.m_Fresh = false;
				if (end) to = s.speed >= 0f ? len : 0f;
				s.time = to;
				foreach (AnimationEvent e in s.clip.events)
				{
					bool hit = s.speed >= 0f ? (e.time > from || fresh && e.time >= from) && e.time <= to
						: (e.time < from || fresh && e.time <= from) && e.time >= to;
					if (hit) Fire(e);
				}
				// Every clip stops at its end here, since there is no wrapMode, so a clip Unity
				// would loop or ping-pong runs only once.
				if (end && s.enabled) { s.enabled = false; s.time = 0f; }
			}
		}

		/// <summary>Calls the event's method on the GameObject's MonoBehaviours with the parameter its signature takes.</summary>
		void Fire(AnimationEvent e)
		{
			bool any = false;
			foreach (Component c in gameObject.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), e.functionName);
				if (m == null) continue;
				any = true;
				ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					arg = t == typeof(int) ? e.intParameter : t == typeof(float) ? e.floatParameter : t == typeof(string) ? e.stringParameter
						: t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
				Engine.Send(c, e.functionName, arg);
			}
			if (!any) Debug.LogError("AnimationEvent '" + e.functionName + "' on '" + name + "' has no receiver");
		}
	}
}
