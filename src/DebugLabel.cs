/*
 * Appends debug lines to the Text component on the object whose Awake ran last; SetString needs
 * that Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugLabel : MonoBehaviour {
    public DebugLabel() {
    }

    private static DebugLabel instance = null;

    public static DebugLabel Instance { get { return instance; } }

    private void Awake() {
        instance = this;
    }

    public static void SetString(string message) {
        Text text = instance.gameObject.GetComponent<Text>();
        text.text = text.text + message + "\n";
    }
}
