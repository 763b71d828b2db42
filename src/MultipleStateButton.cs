/*
 * Shows one of several state objects and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MultipleStateButton : MonoBehaviour {

    public int currentState = 0;
    public List<GameObject > states;

    public void ChangeState(int nextState) {

        if (states == null)
            states = new List<GameObject>();

		// An index at or past the end changes nothing; a negative one hides every state and is
		// still stored.
		if (nextState >= states.Count)
            return;

        for (int i = 0, c = states.Count; i < c; i++)
        {
            if (i == nextState)
            {
                states[i].SetActive(true);
            }
            else
            {
                states[i].SetActive(false);
            }
        }

        currentState = nextState;
    }
}
