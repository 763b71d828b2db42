// Stand-in for the Unity engine (UnityEngine): Time, advanced by the host's frames of 1/30 s.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Frame = 1f / 30f;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return Frame * timeScale; } }
		public static float unscaledDeltaTime { get { return Frame; } }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance() { time += deltaTime; unscaledTime += Frame; frameCount++; }
		internal static void Reset() { time = unscaledTime = 0f; frameCount = 0; timeScale = 1f; }
	}
}
