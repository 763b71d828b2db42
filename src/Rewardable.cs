/*
 * Serializable reward of coins and gems with per-currency messages. isRewarded is excluded from
 * serialization.
 */
using UnityEngine;

[System.Serializable]
public class Rewardable
{
    public string code;

    [HideInInspector]
    public string title;

    public int coins;
    public int gems;

    public string coinHeader;
    public string coinMessage;

    public string gemHeader;
    public string gemMessage;

    [System.NonSerialized]
    public bool isRewarded;
}
