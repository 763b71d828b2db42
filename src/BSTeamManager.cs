/*
 * Serializable pairing of a team with its two player controllers.
 */
using UnityEngine;

[System.Serializable]
public class BSTeamManager {
    public Teams team;
    public PlayerController player1;
    public PlayerController player2;

	void Awake () {
	}
	
	void Update () {
	}
}
