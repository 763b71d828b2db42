/*
 * Sets one rating bar's label from the text passed to LoadRating.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingBarPanel : MonoBehaviour {

    public GameObject               bar;
    public Text                     text;

	public void LoadRating(string _text, float value )
    {
        text.text                   = _text;
    }
}
