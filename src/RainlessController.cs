/*
 * Picks one behaviour per call for its PlayerController by walking a fixed priority tree of
 * detector, action and movement objects. Execute first asks whether the player is on offense, then
 * on defense, and otherwise handles the case where it is neither. Within each branch, candidates
 * are tried in order, and the first whose Execute returns true ends that chain. Every candidate
 * receives the same player reference.
 */
using BrivaVel.Rainless.Movement;
using UnityEngine;

public class RainlessController : MonoBehaviour {
	
	BlockAction blockAction = new BlockAction();
	CrossoverAction crossoverAction = new CrossoverAction();
	PassAction passAction = new PassAction();
	PushAction pushAction = new PushAction();
	ReboundAction reboundAction = new ReboundAction();
	ShootAction shootAction = new ShootAction();
	StealAction stealAction = new StealAction();
	
	DefendOffballDetect defendOffballDetect = new DefendOffballDetect();
	DefendOnballDetect defendOnballDetect = new DefendOnballDetect();
	DefenseDetect defenseDetect = new DefenseDetect();
	OffenseDetect offenseDetect = new OffenseDetect();
	OnballDetect onballDetect = new OnballDetect();
	
	AttackBasketMovement attackBasketMovement = new AttackBasketMovement();
	ChaseLooseBallMovement chaseLooseBallMovement = new ChaseLooseBallMovement();
	CloseToTeammateMovement closeToTeammateMovement = new CloseToTeammateMovement();
	CreateSpaceMovement createSpaceMovement = new CreateSpaceMovement();
	CrossCourtMovement crossCourtMovement = new CrossCourtMovement();
	FaceupMatchupMovement faceupMatchupMovement = new FaceupMatchupMovement();
	HelpDefenseMovement helpDefenseMovement = new HelpDefenseMovement();
	LowPostMovement lowPostMovement = new LowPostMovement();
	WanderMovement wanderMovement = new WanderMovement();
	public PlayerController player;

	/// <summary>
	/// Falls back to a PlayerController on the same GameObject only when none was assigned
	/// beforehand, so Execute has a player to pass on.
	/// </summary>
	void Awake(){
		if (player == null) {
			player = GetComponent<PlayerController>();
		}
	}
	
	public void Execute(){
		if (offenseDetect.Execute(player)) {
			// When the on-ball check fails, the off-ball movements below are tried instead.
			if (onballDetect.Execute (player)) {
				if (shootAction.Execute (player)) {
				} else if (crossoverAction.Execute (player)) {
				} else if (crossCourtMovement.Execute (player)) {
				} else if (attackBasketMovement.Execute (player)) {
				}
			}else{
				if (closeToTeammateMovement.Execute (player)) {
				} else if (lowPostMovement.Execute (player)) {
				} else if (wanderMovement.Execute (player)) {
				} else if (createSpaceMovement.Execute (player)) {
				}
			}
		} else if (defenseDetect.Execute (player)) {
			if (blockAction.Execute (player)) {
			}else if(stealAction.Execute(player)){
			}else if(defendOnballDetect.Execute(player)){
				// Once defendOnballDetect returns true, the chain has matched, so
				// helpDefenseMovement and the later faceup attempt are skipped even if this
				// movement returns false.
				if(faceupMatchupMovement.Execute(player)){
				}
			}else if(helpDefenseMovement.Execute(player)){
			}else if(faceupMatchupMovement.Execute(player)){
			}	
		} else {
			// Reached only when both the offense and defense checks return false.
			if(reboundAction.Execute(player)){
			}else if(pushAction.Execute(player)){
			}else if(chaseLooseBallMovement.Execute(player)){
			}else if(faceupMatchupMovement.Execute(player)){
			}	
		}
	}
}
