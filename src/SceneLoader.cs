using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene through "LoadingScene": the target is remembered and the loading scene shown;
/// there an interstitial is asked for when showAd is set and a tap is awaited when tapToStart is
/// set, then the target loads. The flags apply to one change and then go back to their defaults
/// (no ad, wait for a tap). A call while a change is under way only changes its target.
/// </summary>
public static class SceneLoader
{
	public const string LOADING_SCENE = "LoadingScene";

	public static bool showAd = false;
	public static bool tapToStart = true;

	static string targetScene;
	static Loader loader;

	public static void LoadScene(string sceneName)
	{
		targetScene = sceneName;
		if (loader != null)
		{
			return;
		}

		GameObject go = new GameObject("SceneLoader");
		Object.DontDestroyOnLoad(go);
		loader = go.AddComponent<Loader>();
		SceneManager.LoadScene(LOADING_SCENE);
	}

	/// <summary>
	/// Kept across the change: it waits in the loading scene, then loads the target and goes away.
	/// </summary>
	class Loader : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine(Load());
		}

		IEnumerator Load()
		{
			while (SceneManager.GetActiveScene().name != LOADING_SCENE)
			{
				yield return null;
			}

			LoadingIndicator.Begin();
			if (showAd)
			{
				AdmobManager.Instance.ShowInterstitial();
			}
			if (tapToStart)
			{
				do
				{
					yield return null;
				} while (!Input.GetMouseButtonDown(0));
			}
			LoadingIndicator.Finish();

			showAd = false;
			tapToStart = true;
			loader = null;
			SceneManager.LoadScene(targetScene);
			Destroy(gameObject);
		}
	}
}
