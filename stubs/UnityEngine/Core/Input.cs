// Stand-in for the Unity engine (UnityEngine): Input - keys, axes, mouse and touches, as the host presses them for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		// The touches of the frames to come, one array a frame (finger 0 is also the mouse).
		internal static readonly Queue<Touch[]> s_Frames = new Queue<Touch[]>();
		static readonly Dictionary<KeyCode, int> s_Holds = new Dictionary<KeyCode, int>();
		static HashSet<KeyCode> s_Now = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_Mouse;

		internal static void Hold(KeyCode key, int frames) { s_Holds[key] = Math.Max(1, frames); }

		/// <summary>Queues a gesture, one point a frame for each finger: the first point begins it, the last ends it,
		/// those between move it.</summary>
		internal static void Queue(params Vector2[][] fingers)
		{
			int frames = fingers[0].Length;
			for (int f = 0; f < frames; f++)
			{
				var touches = new Touch[fingers.Length];
				for (int i = 0; i < fingers.Length; i++)
					touches[i] = new Touch
					{
						fingerId = i, position = fingers[i][f], tapCount = 1,
						deltaPosition = f == 0 ? Vector2.zero : fingers[i][f] - fingers[i][f - 1],
						phase = f == 0 ? TouchPhase.Began : f == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved
					};
				s_Frames.Enqueue(touches);
			}
		}

		/// <summary>Start of a frame: held keys for this frame, and the touches of the next queued frame; the first
		/// finger is the mouse, its button held until the finger ends. Returns true while a finger is on the screen.</summary>
		internal static bool BeginFrame(out Vector2 pos, out bool down, out bool up)
		{
			s_Prev = s_Now;
			s_Now = new HashSet<KeyCode>();
			foreach (KeyCode k in new List<KeyCode>(s_Holds.Keys))
			{
				s_Now.Add(k);
				if (--s_Holds[k] == 0) s_Holds.Remove(k);
			}
			s_Touches = s_Frames.Count > 0 ? s_Frames.Dequeue() : new Touch[0];
			down = s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Began;
			up = s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Ended;
			if (s_Touches.Length > 0)
			{
				s_Mouse = s_Touches[0].position;
				if (!up) s_Now.Add(KeyCode.Mouse0);
			}
			pos = s_Mouse;
			return s_Touches.Length > 0;
		}

		internal static void Reset()
		{
			s_Axes.Clear(); s_Frames.Clear(); s_Holds.Clear(); s_Now.Clear(); s_Prev.Clear();
			s_Touches = new Touch[0];
			s_Mouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return s_Now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Now.Contains(key) && !s_Prev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Now.Contains(key) && s_Prev.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }

		/// <summary>Unity's key names: "a", "1", "space", "up", "left shift"...</summary>
		static KeyCode Key(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			switch (n)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.Return;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
			}
			if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return s_Mouse; } }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}
}
