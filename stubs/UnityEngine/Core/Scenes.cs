// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager and Scene over the host's registered scene builders.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		/// <summary>Inside a frame the load happens at the end of that frame; outside a frame at once.</summary>
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_Scene }; }
	}
}
