/*
 * Tags a collider with the cup and difficulty that a tap on it opens; Difficulty.None makes taps
 * ignore it.
 */
using UnityEngine;

public class TrophyTypeCollider : MonoBehaviour {
    public CupType cupType;
    public Difficulty difficulty;
}
