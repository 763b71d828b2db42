using UnityEngine;

/// <summary>
/// Keeps the create-my-player MasterAudio (its children) alive across the creation scenes;
/// DestroyAudio removes it before the main menu, which has its own.
/// </summary>
public class BELNERENMasterAudioManager : Singleton<BELNERENMasterAudioManager> {

	void Awake () {
		PersistentMode();
	}

	public void DestroyAudio () {
		Destroy(gameObject);
	}
}
