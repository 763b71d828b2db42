/*
 * Keeps one shared BSDebugger that holds debug switches and shot text, which BSDebuggerMenu writes
 * and other components read. The instance getter reuses a copy found in the scene or creates one,
 * and OnDestroy clears the cached reference so the next access finds or creates a fresh one.
 */
using UnityEngine;

public class BSDebugger : MonoBehaviour {
	public bool isBeckMode;
	public bool isShootUI;
	public bool offTimer;
	public bool disableBlock;
	public bool disableSteal;
	public string shootingInfo = string.Empty;
	public string shotInfo = string.Empty;

    private static BSDebugger _instance;

	public static BSDebugger instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<BSDebugger>();

				if (_instance == null) {
					_instance = new GameObject("Debugger").AddComponent<BSDebugger>();
				}
			}

			return _instance;
		}
	}

	public static void Log (object message) {
	}

    void OnDestroy () {
        _instance = null;
    }
}
