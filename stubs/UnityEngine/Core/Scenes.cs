// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager and Scene over the host's registered scene builders.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		public string name { get { return m_Name; } }
		public int buildIndex { get { return Engine.s_SceneOrder.IndexOf(m_Name); } }
		public bool isLoaded { get { return !string.IsNullOrEmpty(m_Name); } }
		public bool IsValid() { return isLoaded; }
	}

	public static class SceneManager
	{
		/// <summary>Inside a frame the load happens at the end of that frame; outside a frame at once.</summary>
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.s_SceneOrder.Count) Engine.LoadScene(Engine.s_SceneOrder[sceneBuildIndex]);
			else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
		}
		public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_Scene }; }
	}
}
