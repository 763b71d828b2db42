/*
 * Links a slider to the persisted mixer and music volumes.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class SoundController : MonoBehaviour {
    public PlaylistController controller;
    Slider slider;

    void Awake() {
        if(slider == null) {
            slider = GetComponent<Slider>();    
        }
    }

    void OnEnable() {
        // With no stored mixer volume the slider starts at full, 1.
        slider.value = PersistentAudioSettings.MixerVolume ?? 1;
    }

    /// <summary>
    /// One slider value is written to both the mixer and the music volume.
    /// </summary>
    public void SetSoundVolume() {
        PersistentAudioSettings.MixerVolume = slider.value;
        PersistentAudioSettings.MusicVolume = slider.value;
    }
}
