/// <summary>
/// Base state for a state machine: a fixed integer ID, optional enter and leave hooks, and an
/// abstract Act(deltaTime).
/// </summary>
[System.Serializable]
public abstract class FSMState
{
	protected int stateID;
	
	public int ID{
		get{
			return stateID;
		}
	}
	
	protected FSMState (int id = 0){
		stateID = id;
	}
	
	public virtual void DoBeforeEntering(){}
	public virtual void DoBeforeLeaving(){}
	public abstract void Act(float deltaTime);
}
