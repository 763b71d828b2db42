/*
 * Inspector toggles, each of which switches MasterAudio to a named playlist once.
 */
using UnityEngine;

using DarkTonic.MasterAudio;

public class TestChangePlaylist : MonoBehaviour {

    public bool playLiga;
    public bool playSige;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (playLiga) {
            // Cleared first, so the change fires on a single frame.
            playLiga = false;
            MasterAudio.ChangePlaylistByName("liga", true);
        }

        if (playSige) {
            playSige = false;
            MasterAudio.ChangePlaylistByName("SigeLang", true);
        }
    }
}
