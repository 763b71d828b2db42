/*
 * Fires onActivatorEnabled whenever any watched object becomes active, and onActivatorDisabled
 * only once none remain active. Awake adds an ActivatorTrigger to each object in activators and
 * wires that trigger's enable and disable events back to this listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ActivatorListener : MonoBehaviour {

	public List<GameObject> 	activators;
	public UnityEvent 			onActivatorEnabled;
	public UnityEvent			onActivatorDisabled;

	void Awake() {

		bool hasActive = false;

		for ( int i = 0, l = activators.Count; i < l; i++ ) {
			if ( !hasActive ) hasActive = AddTrigger( activators[i] );
			else AddTrigger( activators[i] );
		}

		// AddComponent runs the new trigger's OnEnable before its events are assigned, so an
		// object that is already active is reported here instead.
		if ( hasActive ) {
			OnEnabledAction();
		}
	}

	bool AddTrigger( GameObject go ) {

		ActivatorTrigger trigger 		= go.AddComponent<ActivatorTrigger>();
		trigger.listener 				= this;

		trigger.onActivatorEnabled 		= new UnityEvent();
		trigger.onActivatorEnabled.AddListener( OnEnabledAction );

		trigger.onActivatorDisabled 	= new UnityEvent();
		trigger.onActivatorDisabled.AddListener( OnDisabledAction );

		return go.activeInHierarchy;
	}

	public void OnEnabledAction() {

		if ( onActivatorEnabled != null ) onActivatorEnabled.Invoke();

	}

	public void OnDisabledAction() {
		
		bool noneActive = true;

		for ( int i = 0, l = activators.Count; i < l; i++ ) {
			// Null or destroyed entries are skipped.
			if ( activators[i] == null ) continue;
			if ( activators[i].activeInHierarchy ) noneActive = false;
		}	

		if ( noneActive && onActivatorDisabled != null ) onActivatorDisabled.Invoke();
	}

}
