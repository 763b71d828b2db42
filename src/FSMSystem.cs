using System;
using System.Collections.Generic;

[System.Serializable]
public class FSMSystem
{
	List<FSMState> states;
	
	// FSM State Info
	public int currentStateID;
	int previousStateID;
	FSMState currentState;
	
	public int CurrentStateID{
		get{
			return currentStateID;
		}
	}
	
	public int PreviousStateID{
		get{
			return previousStateID;
		}
	}
	
	public FSMState CurrentState{
		get{
			return currentState;
		}
	}
	
	public FSMSystem (){
		states = new List<FSMState>();
	}
	
	public void AddState (FSMState s){
		// The first state added becomes current, with its ID, without DoBeforeEntering and is put
		// in the list twice.
		if(states.Count == 0){
			states.Add (s);
			currentState = s;
			currentStateID = s.ID;
		}
		
		states.Add (s);
	}
	
	public void ChangeState (int stateID){
		FSMState state = GetState(stateID);
		// An unknown ID is ignored with no callbacks; currentState must already be set, or
		// DoBeforeLeaving throws.
		if(state != null){
			// Leave Current State
			currentState.DoBeforeLeaving ();
			
			// Set State Info
			previousStateID = currentStateID;
			// previousStateID takes the old ID even when changing to the same state, which runs
			// both leave and enter.
			currentStateID = stateID;
			currentState = state;
			
			// Enter New State
			currentState.DoBeforeEntering ();
		}
	}
	
	public FSMState GetState (int stateID){
		FSMState state = null;
		// The first state with a matching ID wins, so duplicate IDs shadow later ones.
		foreach(FSMState s in states){
			if(s.ID == stateID){
				state = s;
				break;
			}
		}
		return state;
	}
}
