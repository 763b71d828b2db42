// Stand-in for Master Audio (Dark Tonic): no sound here; each sound, playlist change and custom event is printed, and a sound "plays" for a short fixed time.
using System;
using System.Collections;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		/// <summary>How long every sound lasts here, in seconds.</summary>
		public const float SoundLength = 0.5f;

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
			string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
		{
			var result = new PlaySoundResult();
			if (string.IsNullOrEmpty(sType)) return result;
			Debug.Log("MasterAudio: PlaySound " + sType);
			var go = new GameObject(sType);
			DontDestroyOnLoad(go);
			result.ActingVariation = go.AddComponent<SoundGroupVariation>();
			result.ActingVariation.remaining = delaySoundTime + SoundLength;
			return result;
		}

		/// <summary>A coroutine: plays the sound, waits until it has finished, then calls completedAction.</summary>
		public static IEnumerator PlaySoundAndWaitUntilFinished(string sType, float volumePercentage = 1f, float? pitch = null,
			float delaySoundTime = 0f, string variationName = null, Action completedAction = null)
		{
			if (string.IsNullOrEmpty(sType)) yield break;
			Debug.Log("MasterAudio: PlaySound " + sType);
			yield return new WaitForSeconds(delaySoundTime + SoundLength);
			if (completedAction != null) completedAction();
		}

		public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
		{
			Debug.Log("MasterAudio: ChangePlaylist " + playlistName);
			OnlyPlaylistController.current = playlistName;
		}

		public static void FireCustomEvent(string customEventName, Vector3 eventOrigin, bool logDupe = true)
		{
			Debug.Log("MasterAudio: FireCustomEvent " + customEventName);
		}

		public static void MuteAllPlaylists()
		{
			Debug.Log("MasterAudio: MuteAllPlaylists");
		}

		public static void UnmuteAllPlaylists()
		{
			Debug.Log("MasterAudio: UnmuteAllPlaylists");
		}

		/// <summary>The scene's playlist controller, or a kept one made on first use when the scene has none.</summary>
		public static PlaylistController OnlyPlaylistController
		{
			get
			{
				var controller = FindObjectOfType<PlaylistController>();
				if (controller != null) return controller;
				var go = new GameObject("PlaylistController");
				DontDestroyOnLoad(go);
				return go.AddComponent<PlaylistController>();
			}
		}
	}

	public class PlaylistController : MonoBehaviour
	{
		/// <summary>The playlist the controller starts with (set in the scene).</summary>
		public string startPlaylistName;
		internal string current;

		public bool ControllerIsReady { get { return true; } }

		public string PlaylistName { get { return current ?? startPlaylistName; } }
	}

	public class PlaySoundResult
	{
		public SoundGroupVariation ActingVariation { get; internal set; }
	}

	/// <summary>One playing sound: raises SoundFinished when its time is up, then goes away.</summary>
	public class SoundGroupVariation : MonoBehaviour
	{
		public delegate void SoundFinishedEventHandler();

		public event SoundFinishedEventHandler SoundFinished;

		internal float remaining;

		void Update()
		{
			remaining -= Time.deltaTime;
			if (remaining > 0f) return;
			Destroy(gameObject);
			enabled = false;
			if (SoundFinished != null) SoundFinished();
		}
	}

	/// <summary>The saved volumes (null until first set), kept in PlayerPrefs.</summary>
	public static class PersistentAudioSettings
	{
		const string SfxKey = "MA_sfxVolume", MusicKey = "MA_musicVolume";

		public static float? MixerVolume { get { return Get(SfxKey); } set { Set(SfxKey, value); } }

		public static float? MusicVolume { get { return Get(MusicKey); } set { Set(MusicKey, value); } }

		static float? Get(string key)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;
		}

		static void Set(string key, float? value)
		{
			if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
			else PlayerPrefs.DeleteKey(key);
		}
	}
}
