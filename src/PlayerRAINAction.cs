using RAIN.Action;
using RAIN.Core;

/// <summary>
/// Base of the game's behaviour-tree actions. Start takes the PlayerController of the body the AI
/// drives (the rig sits on the player's root), so Execute can use player.
/// </summary>
public class PlayerRAINAction : RAINAction
{
	public PlayerController player;

	public PlayerRAINAction()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
		if (player == null)
		{
			player = ai.Body.GetComponent<PlayerController>();
		}
	}
}
