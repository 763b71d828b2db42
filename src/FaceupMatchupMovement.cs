/*
 * Positions a defender between its matchup and the matchup's basket. It estimates where the
 * matchup is or is heading and adds random jitter. It then builds a standoff distance from speed
 * ratings, speed boost, possession, dribble state, basket proximity and half-press tendency.
 * Finally it steers to the point that far along the chosen direction while turning to face the
 * matchup.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class FaceupMatchupMovement : PlayerRAINAction {

	public FaceupMatchupMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		float deltaTime = Time.deltaTime;
		//把握
		Vector3 playerPosition = player.matchupPlayer.thisTransform.position;
		playerPosition.y = 0f;
		Vector3 oppoBasketPosition = player.matchupPlayer.basketTransform.position;
		oppoBasketPosition.y = 0f;
		Vector3 playerBasketDir = oppoBasketPosition - playerPosition;
		
		float matchupPlayerThreatBasketRate = 1f - playerBasketDir.magnitude / 14f;
		
		playerBasketDir.Normalize();
		
		//標的の予測位置
		Vector3 matchupPlayerEstimatedPosition = playerPosition;
		if (player.ball.ownerPlayer == player.matchupPlayer){
			if (player.ball.currentStatusID == BallController.StatusID.Shot){
				matchupPlayerEstimatedPosition = player.ball.floorPosition;
			}
			if (player.ball.currentStatusID == BallController.StatusID.Layup){
				// On a layup, the estimate is the midpoint between the matchup and its basket; a
				// matchup 6 units out gives a point 3 units from the basket.
				matchupPlayerEstimatedPosition = player.matchupPlayer.basketController.fixedBasketPosition.FloorPosition() - (player.matchupPlayer.basketController.fixedBasketPosition.FloorPosition() - player.matchupPlayer.floorPosition) * 0.5f;
			}
		}
		
		// The jitter grows with the matchup's basket distance reading, and each axis factor is a
		// reading minus 0.5, so its direction can go either way.
		matchupPlayerEstimatedPosition += player.tendency.random1.GetValue(1f + player.tendency.random2.GetValue(2f)) * 0.25f * player.matchupPlayer.situation.floorDistanceFromBasket.GetValue(0.3f) * new Vector3(player.tendency.random2.GetValue(2f) - 0.5f, 0f, player.tendency.random3.GetValue(3f) - 0.5f);
		
		float attackerSpeed = player.rating.speed.GetValue();
		float defenderSpeed = player.matchupPlayer.rating.speed.GetValue();
		// The gap widens as the matchup's speed rises above this player's; matchup 0.9 against own
		// 0.6 gives a factor of 1.3 and a base gap of 1.8.
		float factor = defenderSpeed + 1f - attackerSpeed;
		
		float distanceFromAttacker = 0.5f + factor;
		
		//DefenderがSpeedBoost中の場合は、抜かれないラインを引き上げる
		if (player.tendency.random2.GetValue(2f) > 0.75f){
			distanceFromAttacker += player.matchupPlayer.speedBoostDuration / 1f * (1f + player.tendency.random2.GetValue(2f));
		}else{
			distanceFromAttacker -= player.matchupPlayer.speedBoostDuration / 1f;
		}
		
		float vX = player.matchupPlayer.thisTransform.position.x * player.matchupPlayer.courtBasketID;
		
		//matchupPlayerGoDefend
		if (player.ball.ownerPlayer != player.matchupPlayer){
			
				// Away from the ball, the gap grows by one unit.
				distanceFromAttacker += 1f;
				//アシストガード対策
				if (vX > 1f && player.matchupPlayer.situation.floorDistanceFromBasket.GetValue(1f) > 3f && player.tendency.denyBall.GetValue(2f) >= 0.5f && player.ball.currentStatusID == BallController.StatusID.Handled){
					//Teammateのゴール前方向・位置を算出
					Vector3 teammatePosition = player.matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition() - playerPosition;
					// In the deny case, the direction points from the matchup toward its teammate,
					// one unit of gap is taken back, and the defender turns quickly toward that
					// teammate.
					playerBasketDir = teammatePosition.normalized;
					distanceFromAttacker--;
					
					Quaternion rotation = player.thisTransform.position.LookRotationY(player.matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition());
					player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, rotation, Time.deltaTime * 30f);
				}
		}
		
		//Defenderがドリブルの場合の距離調整
		if (player.matchupPlayer.canDribble){
			distanceFromAttacker += player.tendency.random1.GetValue(1f) + player.tendency.random2.GetValue(2f) - player.tendency.random3.GetValue(3f);
		}
		
		//ドリブルじゃない場合は、バスケットラインに近い部分を塞ぐ
		if (!player.matchupPlayer.canDribble || player.matchupPlayer.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.DribbleChange){
			// This overrides every earlier adjustment, so a matchup without a dribble or in
			// DribbleChange is guarded from 0.5 units.
			distanceFromAttacker = 0.5f;
		}
		
		//位置調整
		float distanceMatchupBasket = Vector3.Distance(player.matchupPlayer.thisTransform.position.FloorPosition(), player.matchupPlayer.basketController.fixedBasketPosition.FloorPosition());
		// Near the basket the gap shrinks linearly; at 2.5 units it is halved, and this applies to
		// the 0.5 override too.
		if (distanceMatchupBasket < 5f){
			distanceFromAttacker = distanceFromAttacker * distanceMatchupBasket / 5f;
		}
		
		//Half press再チェック
		if (player.tendency.halfPress.GetValue(6f) > 0.25f){
			// vX is the matchup's forward progress; below zero the gap grows by half its size, so
			// vX of -6 adds 3.
			if (vX < 0f){
				distanceFromAttacker += -vX * 0.5f;
			}
		}
		
		//velocity の算出 : target + 任意の方向 * 開放する感覚(メートル)。
		//上記にプレイヤー座標(足元)を引いて完成。
		matchupPlayerEstimatedPosition += playerBasketDir * distanceFromAttacker;
		
		float distanceToMatchup = player.situation.floorDistanceFromMatchup.GetValue(0.3f);

		Vector3 velocity = matchupPlayerEstimatedPosition - player.thisTransform.position.FloorPosition();

		player.SimulateAnalogDirection(velocity);

		// The defender faces the matchup's actual floor position, not the estimated target.
		player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, player.thisTransform.position.LookRotationY(playerPosition.FloorPosition()), deltaTime * 5f);
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
