// Stand-in for the Unity engine (UnityEngine): the player loop - Engine (the host's handle), lifecycle messages, destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>What the Unity player does for a game: the host registers scene builders, loads scenes, steps frames
	/// and feeds input through this class.</summary>
	public static class Engine
	{
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();       // every GameObject, creation order
		internal static readonly List<Component> s_Components = new List<Component>();     // every component but Transforms
		internal static readonly List<Component> s_BuildCreated = new List<Component>();
		internal static int s_Building, s_Dispatch, s_Tick;
		internal static bool s_InFrame;
		static readonly List<Object> s_ToDestroy = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<string> s_SceneOrder = new List<string>();
		internal static string s_Scene = "", s_PendingScene;
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The builder creates and wires the scene's objects; its build index is the registration order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		public static void HoldKey(KeyCode key, int frames = 1) { Input.Hold(key, frames); }
		public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }
		public static void Tap(float x, float y) { Input.Queue(Path(x, y, x, y, 0)); }
		/// <summary>One finger down at (x1, y1), moved to (x2, y2) over the given frames, then lifted.</summary>
		public static void Drag(float x1, float y1, float x2, float y2, int frames) { Input.Queue(Path(x1, y1, x2, y2, frames)); }
		/// <summary>Two fingers side by side around (x, y), their spread going from one distance to the other over the frames.</summary>
		public static void Pinch(float x, float y, float from, float to, int frames)
		{
			Input.Queue(Path(x - from / 2, y, x - to / 2, y, frames), Path(x + from / 2, y, x + to / 2, y, frames));
		}

		// The finger's place on each frame: down at the start, the moves in even steps, up at the end.
		static Vector2[] Path(float x1, float y1, float x2, float y2, int moves)
		{
			var points = new Vector2[moves + 2];
			for (int k = 0; k <= moves; k++) points[k] = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), moves == 0 ? 0f : (float)k / moves);
			points[moves + 1] = new Vector2(x2, y2);
			return points;
		}
		public static void SendApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		/// <summary>A root GameObject that is an asset: outside every scene, no messages, never found, kept across loads.
		/// Build it before adding components (or inside a scene builder); Instantiate clones it into the scene.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name) { m_Asset = true }; }

		public static void Shutdown()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object (DontDestroyOnLoad and prefabs too), and resets time, input, resources and prefs.</summary>
		public static void Reset()
		{
			s_InFrame = false;
			s_PendingScene = null;
			s_Building = s_Dispatch = 0;
			for (int pass = 0; pass < 3; pass++)
			{
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
				FlushDestroys();
			}
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			foreach (Component c in s_Components) c.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_BuildCreated.Clear();
			s_ToDestroy.Clear();
			Scheduler.Clear();
			s_Scene = "";
			s_Tick = 0;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reload();
		}

		/// <summary>Runs frames of Time.deltaTime (1/30 s scaled by Time.timeScale).</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				s_InFrame = true;
				s_Tick++;
				try
				{
					if (Input.BeginFrame(out Vector2 pos, out bool down, out bool up))
						Guard(() => EventSystem.ProcessPointer(pos, down, up));
					foreach (Component c in Live())
						if (c is MonoBehaviour mb && !mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed) { mb.m_Started = true; Send(mb, "Start"); }
					Each("FixedUpdate");
					Each("Update");
					Scheduler.Tick(false);
					Scheduler.TickInvokes();
					foreach (Component c in Live())
						if (c is Animation a && a.m_EnableSent && !a.m_Destroyed) Guard(() => a.Tick(Time.deltaTime));
					Each("LateUpdate");
					Each("OnGUI");
					Scheduler.Tick(true);
					FlushDestroys();
					if (s_PendingScene != null) LoadSceneNow(s_PendingScene);
					FlushDestroys();
				}
				finally { s_InFrame = false; }
				Time.Advance();
			}
		}

		static Component[] Live() { return s_Components.ToArray(); }

		static void Each(string message)
		{
			foreach (Component c in Live())
				if (c is MonoBehaviour mb && mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed) Send(mb, message);
		}

		/// <summary>Sends a message to every awake MonoBehaviour on an active GameObject.</summary>
		internal static void Broadcast(string message, object arg)
		{
			foreach (Component c in Live())
				if (c is MonoBehaviour && c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Send(c, message, arg);
		}

		// ---- messages ----

		/// <summary>The named method of the class or its bases, any access, with no parameter or one.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1) { m = x; break; }
			return s_Methods[(type, name)] = m;
		}

		/// <summary>Calls a message method if the target has it (false if not). An IEnumerator result runs as a coroutine;
		/// an exception is logged, as Unity does, and the frame goes on.</summary>
		internal static bool Send(object target, string message, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			s_Dispatch++;
			try
			{
				if (m.Invoke(target, args) is IEnumerator e && target is MonoBehaviour mb && mb.m_GameObject.activeInHierarchy)
					Scheduler.Start(mb, e, null);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			catch (ArgumentException ex) { LogException(ex); }
			finally { EndDispatch(); }
			return true;
		}

		internal static void Guard(Action a)
		{
			s_Dispatch++;
			try { a(); }
			catch (Exception ex) { LogException(ex); }
			finally { EndDispatch(); }
		}

		internal static void EndDispatch()
		{
			if (--s_Dispatch == 0 && !s_InFrame && s_Building == 0) FlushDestroys();
		}

		internal static void LogException(Exception e) { Log(e.ToString()); }

		/// <summary>Brings a component's Awake/OnEnable/OnDisable up to date with its GameObject's activity and its
		/// enabled flag. Nothing runs for prefab assets or while a scene is being built.</summary>
		internal static void Sync(Component c)
		{
			if (s_Building > 0 || c.m_Destroyed || c is Transform) return;
			GameObject go = c.m_GameObject;
			if (go.IsAsset) return;
			if (!c.m_Awoken && go.activeInHierarchy)
			{
				c.m_Awoken = true;
				Send(c, "Awake");
				if (c.m_Destroyed) return;
			}
			bool active = go.activeInHierarchy;
			bool want = active && c.m_Awoken && (!(c is Behaviour b) || b.m_Enabled);
			if (want != c.m_EnableSent)
			{
				c.m_EnableSent = want;
				Guard(() => c.EngineEnable(want));
				Send(c, want ? "OnEnable" : "OnDisable");
			}
			if (!active && c is MonoBehaviour mb) Scheduler.Stop(mb, x => true);
		}

		internal static void SyncTree(GameObject go)
		{
			if (s_Building > 0) return;
			foreach (Component c in go.m_Components.ToArray()) Sync(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) SyncTree(t.gameObject);
		}

		// ---- destruction ----

		internal static void Destroy(Object o, bool immediate)
		{
			if ((object)o == null || o.m_Destroyed) return;
			if (o is Transform) { Debug.LogError("Can't destroy the Transform of '" + o.name + "'; destroy the GameObject instead."); return; }
			if (immediate || (!s_InFrame && s_Dispatch == 0 && s_Building == 0)) { DestroyNow(o); return; }
			if (!o.m_DestroyPending) { o.m_DestroyPending = true; s_ToDestroy.Add(o); }
		}

		static void FlushDestroys()
		{
			while (s_ToDestroy.Count > 0)
			{
				Object[] list = s_ToDestroy.ToArray();
				s_ToDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
		}

		/// <summary>OnDisable for the whole hierarchy, then OnDestroy; the objects then compare equal to null.</summary>
		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			if (o is GameObject go)
			{
				Disable(go);
				Kill(go);
				Transform t = go.m_Transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.RemoveAll(x => (object)x == t);
			}
			else if (o is Component c)
			{
				if (c.m_EnableSent) { c.m_EnableSent = false; Guard(() => c.EngineEnable(false)); Send(c, "OnDisable"); }
				Kill(c);
				c.m_GameObject.m_Components.RemoveAll(x => (object)x == c);
			}
			else
			{
				if (o is ScriptableObject) { Send(o, "OnDisable"); Send(o, "OnDestroy"); }
				o.m_Destroyed = true;
			}
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c.m_EnableSent && !c.m_Destroyed) { c.m_EnableSent = false; Guard(() => c.EngineEnable(false)); Send(c, "OnDisable"); }
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) Disable(t.gameObject);
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) Kill(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) Kill(t.gameObject);
			go.m_Destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c.m_Destroyed) return;
			if (c.m_Awoken) Send(c, "OnDestroy");
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb) { Scheduler.Stop(mb, x => true); Scheduler.CancelInvoke(mb, null); }
		}

		// ---- scenes ----

		internal static void LoadScene(string name)
		{
			if (!s_Scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered"); return; }
			if (s_InFrame) s_PendingScene = name;
			else LoadSceneNow(name);
		}

		/// <summary>Destroys what is not kept, runs the builder (Awake deferred), fills the inspector references left
		/// null, then Awake/OnEnable in creation order, then OnLevelWasLoaded.</summary>
		static void LoadSceneNow(string name)
		{
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Asset) DestroyNow(go);
			FlushDestroys();
			s_Scene = name;
			s_BuildCreated.Clear();
			s_Building++;
			try
			{
				s_Scenes[name]();
				for (int i = 0; i < s_BuildCreated.Count; i++) Cloner.FillReferences(s_BuildCreated[i]);
			}
			finally { s_Building--; }
			Component[] created = s_BuildCreated.ToArray();
			s_BuildCreated.Clear();
			s_Dispatch++;
			try
			{
				foreach (Component c in created) Sync(c);
				Broadcast("OnLevelWasLoaded", s_SceneOrder.IndexOf(name));
			}
			finally { EndDispatch(); }
		}
	}
}
