/*
 * Loads ad sprites from Resources once per ad id and hands each placement group of scrollers an
 * array of the shared models. Start must fill adsDict from all four lists before any
 * LoadToScrollers call, because that lookup uses the dictionary indexer and would throw for an id
 * not yet loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class CourtAdManager : MonoBehaviour {

	public AdsConfig adsConfig;
	public AdsScroller[] courtside;
	public AdsScroller[] ringSide;
	public AdsScroller[] middleStadium;
	public AdsScroller[] topStadium;

	public Dictionary<string, AdModel2> adsDict;

	void Start () {
		adsDict = new Dictionary<string, AdModel2>();
		LoadSprite(adsConfig.courtSide);
		LoadSprite(adsConfig.ringSide);
		LoadSprite(adsConfig.middleStadium);
		LoadSprite(adsConfig.TopStadium);

		LoadToScrollers(AdType.CourtSide, courtside, adsConfig.courtSide);
		LoadToScrollers(AdType.RingSide, ringSide, adsConfig.ringSide);
		LoadToScrollers(AdType.MiddleStadium, middleStadium, adsConfig.middleStadium);
		LoadToScrollers(AdType.TopStadium, topStadium, adsConfig.TopStadium);
	}

	void LoadSprite(List<AdModel> modelList) {
		foreach (AdModel model in modelList) {
			// The first model seen for an id wins; a later model with the same id, even in another
			// list, is skipped.
			if (adsDict.ContainsKey(model.id)) continue;

            AdModel2 model2 = new AdModel2();
			model2.adID = model.id;
			model2.duration = model.duration;
			model2.displayType = model.type;
			model2.sprites = new Sprite[model.spriteLocation.Count];
			
			for (int i = 0; i < model.spriteLocation.Count; i++) {
				// A path with no matching sprite leaves a null slot.
				model2.sprites[i] = Resources.Load<Sprite>(model.spriteLocation[i]);
			}

			adsDict.Add(model.id, model2);
		}
	}

	void LoadToScrollers(AdType type, AdsScroller[] scrollers, List<AdModel> modelList) {
		List<string> keyList = new List<string>();
		foreach (AdModel model in modelList) {
			keyList.Add(model.id);
		}
		AdModel2[] loadModelList = new AdModel2[keyList.Count];
		for (int i = 0; i < keyList.Count; i++) {
			loadModelList[i] = adsDict[keyList[i]];
		}

		bool first = true;
		// Only the first scroller in a group receives ScrollComplete, and an empty array registers
		// no callback at all.
		foreach (AdsScroller scroll in scrollers) {
			if (first) {
				first = false;
				scroll.InitializeAds(type, loadModelList, ScrollComplete);
			} else {
				scroll.InitializeAds(type, loadModelList, null);
			}
		}
	}

	public void ScrollComplete(string adID, string adType, float duration) {
		AnalyticsManager.instance.ScrollComplete(adID, adType, duration);
	}
}

public class AdModel2 {
	public string adID;
	public float duration;
	public AdDisplayType displayType;
	public Sprite[] sprites;
}
