using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

/// <summary>
/// Shows the GreedyGame float unit on a RawImage once its texture arrives.
/// </summary>
public class FloatUnitLoader : MonoBehaviour {

	public RawImage floatUnit;
	public string floatUnitId = "float-2021";

	public void ShowFloatUnit () {
		GreedyGameAgent.Instance.getFloatUnitTexture(floatUnitId, texture => {
			floatUnit.texture = texture;
			floatUnit.gameObject.SetActive(true);
		});
	}

	public void HideFloatUnit () {
		floatUnit.gameObject.SetActive(false);
	}
}
