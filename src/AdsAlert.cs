/*
 * Holds the hooks through which game code asks for ads without knowing the ad provider. Readiness
 * checks are plain delegates, and each show event passes two callbacks: the first runs when the ad
 * finishes and the second when it does not. UnityAdsManager wires the double-reward pair this way.
 */
using System;
using UnityEngine;


[Serializable]
public class AdsAlert
{
    /// <summary>
    /// These defaults report ready, so callers see an ad as available until a provider replaces the
    /// delegate.
    /// </summary>
    public Func<bool> onIsFreeRewardAdsReady = ()=>true;
    public Func<bool> onIsDoubleRewardAdsReady = () => true;

    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowFreeRewardAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();
    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowMainMenuAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();
    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowEndFirstQuarterAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();
    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowEndSecondQuarterAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();
    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowDoubleRewardAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();
    public GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction> onShowEndGameAds = new GenericUnityEvent<UnityEngine.Events.UnityAction, UnityEngine.Events.UnityAction>();

    public GenericUnityEvent onCacheFreeRewardAds = new GenericUnityEvent();
}

/// <summary>
/// Concrete serializable subclasses of the generic UnityEvent types, so the fields above can be
/// created with new and saved with the object.
/// </summary>
[Serializable] public class GenericUnityEvent : UnityEngine.Events.UnityEvent { }
[Serializable] public class GenericUnityEvent<T> : UnityEngine.Events.UnityEvent<T> { }
[Serializable] public class GenericUnityEvent<T1, T2> : UnityEngine.Events.UnityEvent<T1, T2> { }
