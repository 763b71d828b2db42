/*
 * Hides its object at start; a click asks EveryplayRecorder for the replay video.
 */
using UnityEngine;

public class EveryplayReplayButton : MonoBehaviour
{
	void Start ()
	{
		gameObject.SetActive(false);
	}

	public void OnShowReplayClick(){
		EveryplayRecorder.ShowReplayVideo();
	}
}
