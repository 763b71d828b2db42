/*
 * Shows a floating ad button. When the ad library delivers the texture for the float unit, the
 * button is enabled with it, and a click opens that unit's engagement window.
 */
using UnityEngine;
using GreedyGame.Runtime;
using UnityEngine.UI;

public class GreedyAdLeftUIAd : MonoBehaviour {

	public RawImage btn_GreedyAd;
    private string floatUnitId= "float-2021";

	// Use this for initialization
	void Start ()
    {
        GreedyGameAgent.Instance.getFloatUnitTexture(floatUnitId, texture =>
        {
            btn_GreedyAd.gameObject.SetActive(true);
            btn_GreedyAd.texture = texture;
        });
        }
	
	public void OnClickButton()
    {
        GreedyGameAgent.Instance.showEngagementWindow(floatUnitId);
    }
}
