/*
 * Sets up the stage for the saved current team. Awake loads the team config, each team's logo and
 * its home and away jersey materials; for the team whose TeamID matches the saved selection, it
 * shows the logo and applies the home jersey and font colour to the first renderer and modifier
 * and the away ones to the second. Start then writes the current slot player's last name and first
 * team jersey number into both modifiers and rebuilds their textures, after Awake has already set
 * the materials.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CMPStageManager : MonoBehaviour
{

    List<BasketballTeam> basketballTeams;
	List<Sprite> TeamLogos;
	public Material[] homejerseyMaterial;
	public Material[] awayjerseyMaterial;
	public JerseyModifier jerseyModifier;
	public JerseyModifier jerseyModifier2;
	public MeshRenderer PlayerJersey;
	public MeshRenderer PlayerJersey2;

    public BasketPlayer player;
    public SpriteRenderer StageTeamLogo;


    // Use this for initialization
    void Awake ()
	{    
		TeamConfig teamConfig = Resources.Load ("Teams/Teams") as TeamConfig;
		TeamLogos = new List<Sprite> ();
		basketballTeams = new List<BasketballTeam> (teamConfig.teams);

		// Both arrays are indexed in parallel with basketballTeams.
		homejerseyMaterial = new Material[basketballTeams.Count];
		awayjerseyMaterial = new Material[basketballTeams.Count];

		for( int i = 0; i < basketballTeams.Count; i++ )
		{
			BasketballTeam team = basketballTeams[ i ];
            
            string l_logoLocation = team.logoLocation;

			Sprite TeamLogo = (Resources.Load <Sprite>( l_logoLocation ));
			// Naming the sprite by TeamID is what the comparison below matches against.
			TeamLogo.name = team.TeamID.ToString();
			TeamLogos.Add( TeamLogo );

			// The TeamID string is parsed back into Teams for GetTeam; Enum.Parse throws if the
			// string is not a Teams member.
			homejerseyMaterial [i] = (Resources.Load <Material>( teamConfig.GetTeam( ( Teams ) System.Enum.Parse( typeof( Teams ), team.TeamID.ToString())).homeJerseyLocation ));
			awayjerseyMaterial [i] = (Resources.Load <Material>( teamConfig.GetTeam( ( Teams ) System.Enum.Parse( typeof( Teams ), team.TeamID.ToString () ) ).awayJerseyLocation ));

			// If no team matches, the stage logo and jerseys keep their inspector values.
			if(TeamLogos[i].name.ToString() == SaveCore.PlayerSaveData.CurrentSelectedTeam.ToString())
			{
				StageTeamLogo.sprite = TeamLogos[i];
				PlayerJersey.material = homejerseyMaterial[i];
				jerseyModifier.jerseyMaterial = homejerseyMaterial [i];
				jerseyModifier.fontColor = team.homeFontColor;

				PlayerJersey2.material = awayjerseyMaterial[i];
				jerseyModifier2.jerseyMaterial = awayjerseyMaterial [i];
				jerseyModifier2.fontColor = team.awayFontColor;
			}
		}
    }

    void Start()
    {
        player = SaveCore.PlayerSaveData.GetPlayerData(SaveCore.PlayerSaveData.CurrentSelectedSlot);
        jerseyModifier.name = player.lastName;
        // The jersey number comes from the player's first team entry.
        jerseyModifier.number = player.teams[0].jerseyNumber.ToString();
        jerseyModifier.UpdateTexture();
        jerseyModifier2.name = player.lastName;
        jerseyModifier2.number = player.teams[0].jerseyNumber.ToString();
        jerseyModifier2.UpdateTexture();
    }
}
