/*
 * Per-team record of a player's jersey, portrait path and created-character flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TeamPlayerData
{
    public TeamPlayerData()
	{
	}

    public Teams teamID;
	public int jerseyNumber;
	public string portraitLocation;
    public bool isCreatedCharacter;
}
