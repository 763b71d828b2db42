using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One court ad board. It shows the ads in turn, each for its duration, stepping through the ad's
/// sprites over that time, and reports each ad shown in full to onComplete (ad id, ad type,
/// duration). It draws on the Image of its own object.
/// </summary>
public class AdsScroller : MonoBehaviour {

	private Image image;
	private AdType adType;
	private AdModel2[] ads;
	private Action<string, string, float> onComplete;
	private int current;
	private float elapsed;

	void Awake () {
		image = GetComponent<Image>();
	}

	public void InitializeAds (AdType type, AdModel2[] adModels, Action<string, string, float> onCompleteAction) {
		adType = type;
		ads = adModels;
		onComplete = onCompleteAction;
		current = 0;
		elapsed = 0;
		ShowSprite();
	}

	void Update () {
		if (ads == null || ads.Length == 0) return;

		elapsed += Time.deltaTime;
		AdModel2 ad = ads[current];
		if (elapsed >= ad.duration) {
			if (onComplete != null) onComplete(ad.adID, adType.ToString(), ad.duration);
			current = (current + 1) % ads.Length;
			elapsed = 0;
		}
		ShowSprite();
	}

	void ShowSprite () {
		if (ads == null || ads.Length == 0) return;
		Sprite[] sprites = ads[current].sprites;
		if (sprites.Length == 0) return;
		// The ad's duration is split evenly between its sprites.
		int index = Mathf.Min((int)(elapsed / ads[current].duration * sprites.Length), sprites.Length - 1);
		image.sprite = sprites[index];
	}
}
