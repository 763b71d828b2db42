using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A roster portrait's match stats. Without stats (no game played yet) every line shows "-".
/// </summary>
public class QUAVITIARosterStatList : MonoBehaviour {
	public Text points;
	public Text fieldGoal;
	public Text assists;
	public Text rebounds;
	public Text steals;
	public Text blocks;

	public void UpdateStat (PlayerStatsTracker stats) {
		if (stats == null) {
			points.text = fieldGoal.text = assists.text = rebounds.text = steals.text = blocks.text = "-";
			return;
		}
		points.text = stats.score + "";
		fieldGoal.text = Mathf.RoundToInt(stats.fieldGoalPercentage * 100) + "%";
		assists.text = stats.assist + "";
		rebounds.text = stats.reboundSuccess + "";
		steals.text = stats.stealSuccess + "";
		blocks.text = stats.blockSuccess + "";
	}
}
