using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

/// <summary>
/// Shows the GreedyGame float unit on a RawImage. It stays hidden when no texture is served.
/// </summary>
public class FloatUnitLoader : MonoBehaviour {

	public RawImage floatUnit;
	public string floatUnitId = "float-2021";

	public void ShowFloatUnit () {
		GreedyGameAgent.Instance.getFloatUnitTexture(floatUnitId, texture => {
			if (texture != null) {
				floatUnit.texture = texture;
				floatUnit.gameObject.SetActive(true);
			}
		});
	}

	public void HideFloatUnit () {
		floatUnit.gameObject.SetActive(false);
	}
}
