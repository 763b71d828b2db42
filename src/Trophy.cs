/*
 * Serializable pairing of a trophy type and a cup type.
 */
using UnityEngine;

[System.Serializable]
public class Trophy {
    public TrophyType trophyType;
    public CupType cupType;
}
