using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;


public class BELNERENUploadingTextTweenController : MonoBehaviour {



    Color TextColor;

    void Awake()
    {
        TextColor = GetComponent<Text>().color;
    }
	
	/// <summary>
	/// Awake runs before the first OnEnable, so the first pulse uses the text's own colour.
	/// </summary>
	void OnEnable () {
        ShowText();
	
	}

    void OnDisable()
    {
        transform.GetComponent<Text>().DOKill();
        
    }

    /// <summary>
    /// ShowText and HideText restart each other, one second each way, giving an endless pulse.
    /// </summary>
    void ShowText()
    {
        transform.GetComponent<Text>().DOColor(new Color(TextColor.r, TextColor.g, TextColor.b, 1), 1).OnComplete(HideText);
    }

    void HideText()
    {
        transform.GetComponent<Text>().DOColor(new Color(TextColor.r, TextColor.g, TextColor.b, 0), 1).OnComplete(ShowText);
    }		
		
}
