/*
 * Keeps recording options in PlayerPrefs as 1 or 0 behind static properties. isFaceCamEnabled and
 * isFullCoverage cache their value in a nullable field that stays null until the first read or
 * write. The instance getter only looks for a component already in the scene and creates none, so
 * it returns null when no such component exists.
 */
using UnityEngine;

public class EveryplayRecorder : MonoBehaviour
{
    private static EveryplayRecorder _instance;
	private bool isReadyForRecording;
	private bool faceCamPermissionGranted;
	private bool startFaceCamWhenPermissionGranted;
	private static bool? _isFaceCamEnabled;
	private static bool? _isReplayEnabled;
	private static bool? _isFullCoverage;

    public static EveryplayRecorder instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EveryplayRecorder>();
            }
            return _instance;
        }
    }

	public static bool isFaceCamEnabled {
		get
		{
			if (_isFaceCamEnabled == null) {
				// A missing key reads as 0, so the option is off until it is set.
				_isFaceCamEnabled = PlayerPrefs.GetInt("_isFaceCamEnabled") == 1 ? true : false;
			}
			return _isFaceCamEnabled == true;
		}
		set 
		{
			// The setter updates the cache and writes PlayerPrefs at once, so later reads skip
			// PlayerPrefs.
			_isFaceCamEnabled = value == true;
			PlayerPrefs.SetInt("_isFaceCamEnabled" ,_isFaceCamEnabled == true ? 1 : 0);
		}

	}

	public static bool isReplayEnabled {
		get
		{
			// Returns false whatever value the setter stored.
			return false;
		}
		set 
		{
			_isReplayEnabled = value == true;
			PlayerPrefs.SetInt("_isReplayEnabled" ,_isReplayEnabled == true ? 1 : 0);
		}

	}

	public static bool isFullCoverage {
		get
		{
			if (_isFullCoverage == null) {
				// Uses the same caching and 1/0 storage as isFaceCamEnabled.
				_isFullCoverage = PlayerPrefs.GetInt("_isFullCoverage") == 1 ? true : false;
			}
			return _isFullCoverage == true;
		}
		set 
		{
			_isFullCoverage = value == true;
			PlayerPrefs.SetInt("_isFullCoverage" ,_isFullCoverage == true ? 1 : 0);
		}
		
	}


	public static void BeginRecording() {
     }

    public static void EndRecording()
    {
	 }

	public static void RecordHighlights(float duration = 3)
	{
	}

	public static void ShowReplayVideo() {
	}
     void Awake()
     {
     }
 
     void Destroy()
     {
     }

    void RecordingStarted()
    {
    }

    void RecordingStopped()
    {
	}
 
    private void ReadyForRecording(bool enabled)
    {
    }

    private void FaceCamRecordingPermission(bool granted)
    {
    }

	private void UpdateFaceCamState(bool willEnable)
	{
	}

	public void ResumeRecording(float duration = -1){
	}

	public void PauseRecording(){
	}

	void ShareVideo() {
	}
}
