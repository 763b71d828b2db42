/*
 * A left/right selector that steps through a list of strings, shows the current one and raises
 * OnIndexChanged on every step or index assignment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OptionListButton : MonoBehaviour {

    public Text text;
    public Button leftButton;
    public Button rightButton;
    public List<string> optionList;
    public UnityEvent OnIndexChanged;

    int _index = 0;

    // Use this for initialization
    void Start () {

    }

    public void Load(string[] options) {
        // Replaces the options without refreshing the label or clamping the index; set index
        // afterwards.
        optionList.Clear();

        for (int i = 0, c = options.Length; i < c; i++) {
            optionList.Add(options[i]);
        }
    }
	
	public void OnLeftClick() {
        _index--;
        UpdateOption();
    }

    public void OnRightClick() {
        _index++;
        UpdateOption();
    }

    public int index {
        get {
            return _index;
        }
        set {
            _index = value;
            UpdateOption();
        }
    }

    public void UpdateOption() {
        // Clamps into range and disables the arrow at each end: with 3 options, index 5 becomes 2
        // and only left stays usable. Needs at least one option, since an empty list leaves the
        // index at -1.
        if (_index <= 0) {
            _index = 0;
            leftButton.interactable = false;
        } else {
            leftButton.interactable = true;
        }

        if (_index >= optionList.Count - 1) {
            _index = optionList.Count - 1;
            rightButton.interactable = false;
        } else {
            rightButton.interactable = true;
        }

        text.text = optionList[_index];

        if (OnIndexChanged != null) {
            OnIndexChanged.Invoke();
        }
    }
}
