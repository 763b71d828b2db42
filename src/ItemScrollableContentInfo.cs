/*
 * Extends a scrollable list entry with a price, a buy label and a state button, and switches the
 * currency icon between none, coins or gems, with each method leaving at most one icon shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemScrollableContentInfo : ScrollableContentInfo {

	public Text priceText;

	public Image coinImage;
	public Image gemImage;

	public Text buyText;
	public MultipleStateButton stateButton;

	public void HideCurrencyIcon()
	{
		coinImage.gameObject.SetActive(false);
		gemImage.gameObject.SetActive(false);
	}

	public void ShowCoinIcon()
	{
		coinImage.gameObject.SetActive(true);
		gemImage.gameObject.SetActive(false);
	}

	public void ShowGemIcon()
	{
		gemImage.gameObject.SetActive(true);
		coinImage.gameObject.SetActive(false);
	}
}
