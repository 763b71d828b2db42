/*
 * Passes this object's enable and disable callbacks on to two events, which
 * ActivatorListener.AddTrigger assigns after adding this component.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActivatorTrigger : MonoBehaviour {

	public ActivatorListener 	listener;

	[HideInInspector]
	public UnityEvent				onActivatorEnabled;

	[HideInInspector]
	public UnityEvent				onActivatorDisabled;

	void OnEnable() {

		if ( onActivatorEnabled != null ) onActivatorEnabled.Invoke();
	}

	void OnDisable() {

		if ( onActivatorEnabled != null ) onActivatorDisabled.Invoke();
	}

}
