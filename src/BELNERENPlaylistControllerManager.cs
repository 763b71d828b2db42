using UnityEngine;

/// <summary>
/// Keeps the create-my-player playlist controller (its children) alive across the creation scenes;
/// DestroyAudio removes it before the main menu, which has its own.
/// </summary>
public class BELNERENPlaylistControllerManager : Singleton<BELNERENPlaylistControllerManager> {

	void Awake () {
		PersistentMode();
	}

	public void DestroyAudio () {
		Destroy(gameObject);
	}
}
