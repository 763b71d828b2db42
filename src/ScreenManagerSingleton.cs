/*
 * Holds global screen and game-mode flags in one lazily created instance that survives scene
 * loads.
 */
using UnityEngine;

public class ScreenManagerSingleton : MonoBehaviour {
	private static ScreenManagerSingleton _instance;
	public enum ScreenState{
		TitleScreen,
		VersusScreen,
		EliminationScreen,
		PlayOffs
	};

	public ScreenState screenState {
		get;
		set;
	}

	public bool isOnCampaignMode {
		get;
		set;
	}

	public bool isOnPlaySigleGame {
		get;
		set;
	}

	public bool isLoadLastTeamAndPlayer {
		get;
		set;
	}

	public bool isTimeOut {
		get;
		set;
	}

	public static ScreenManagerSingleton Instance{
		get{
			// The first access creates a GameObject, keeps it across scenes and resets state
			// through Init; later accesses reuse it.
			if (_instance == null) {
				GameObject container = new GameObject("ScreenManagerSingleton");  
				_instance = container.AddComponent<ScreenManagerSingleton>();
				
				DontDestroyOnLoad(container); 
				
				_instance.Init();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Only the screen state and two mode flags are reset; isLoadLastTeamAndPlayer and isTimeOut
	/// keep their values.
	/// </summary>
	public void Init(){
		screenState = ScreenState.TitleScreen;
		isOnCampaignMode = false;
		isOnPlaySigleGame = false;
	}
}
