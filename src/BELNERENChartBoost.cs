/*
 * Shows a Chartboost interstitial ad at the default location as soon as this component starts.
 */
using UnityEngine;
using ChartboostSDK;

public class BELNERENChartBoost : MonoBehaviour {
    void Awake()
    {
        
    }
    void Start()
    {
        print("sabaw");
        Chartboost.showInterstitial(CBLocation.Default);
    }
}
