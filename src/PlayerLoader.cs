/*
 * Builds a row of turning player avatars from config assets. Start loads the player and team
 * configs from Resources. It then passes each configured player, and finally the player from save
 * slot 1, through UpdateData. UpdateData instantiates an avatar under this object, dresses it with
 * the team's home jersey, number, name, body type and face textures, and places it along the x
 * axis. A shared place counter passed by reference lets each call continue where the last one
 * stopped. While willRotate is set, Update spins the avatars.
 */
using UnityEngine;

public class PlayerLoader : MonoBehaviour
{
	TeamConfig teamConfig;
	PlayerConfig playerConfig;
	public GameObject playerControllerPrefab;
	public GameObject avatarPrefab;
	public bool willRotate = true;
	
	void Start ()
	{
		playerConfig = Resources.Load("Players/Players") as PlayerConfig;
		teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
		// Incremented before each avatar is placed, so the first visible player lands at x = -6
		// and the next at -5. Skipped players take no slot.
		int place = -7;
		int i = 0;
		for (int index = 0; index < playerConfig.basketplayers.Count; index++) {
			BasketPlayer player = playerConfig.basketplayers[index];
			UpdateData(player, ref place, index);
			// Only the last index survives the loop, and it is used solely in the log line for the
			// saved player.
			i = index;
		}
		
		// The saved player comes after the configured ones, one unit to the right of the last
		// visible avatar.
		UpdateData(SaveCore.PlayerSaveData.GetPlayerData(1), ref place, i);
	}
	
	public void UpdateData (BasketPlayer myplayer, ref int place, int i)
	{
		// Hidden players, and an empty save slot, get no avatar.
		if (myplayer == null || myplayer.isHidden) {
			return;
		}
		
		place++;
		BSDebugger.Log(i + " " + myplayer.firstName + " " + myplayer.lastName);
		BasketballTeam team = teamConfig.GetTeam(myplayer.team);
		GameObject avatar = Instantiate(avatarPrefab);
		avatar.transform.parent = transform;
		
		Material jerseyMaterial = Resources.Load<Material>(team.homeJerseyLocation);
		Material awayJerseyMaterial = Resources.Load<Material>(team.awayJerseyLocation);
		FaceSwapper faceSwap = avatar.GetComponent<FaceSwapper>();
		faceSwap.front = myplayer.frontHead;
		faceSwap.side = myplayer.sideHead;
		faceSwap.back = myplayer.backHead;
		
		// Team-specific data supplies the jersey number, which the next line turns into text.
		TeamPlayerData playerTeamData = myplayer.getTeamPlayerData(team.TeamID);
		
		JerseyModifier jersey = avatar.GetComponent<JerseyModifier>();
		jersey.number = playerTeamData.jerseyNumber + "" ;
		jersey.name = myplayer.lastName;
		
		BodyTypeModifier bodyMod = avatar.GetComponent<BodyTypeModifier>();
		bodyMod.ChangeBodyType(myplayer.bodyMaterial2);
		
		if (team.numberFontLocation != string.Empty) {
			Font font = Resources.Load<Font>(team.numberFontLocation);
			jersey.numberFont = font;
		}
		
		if (team.nameFontLocation != string.Empty) {
		}
		
		jersey.jerseyMaterial = jerseyMaterial;
		jersey.fontColor = team.homeFontColor;
		jersey.UpdateTexture();
		
		avatar.transform.position = new Vector3(place, 0, 0);

		// UpdateFace runs once at the default rotation and again with the avatar turned to -70
		// degrees of yaw. Only after that is the avatar set to face 180 degrees.
		faceSwap.UpdateFace();

		avatar.transform.eulerAngles = new Vector3(0, -70, 0);
		faceSwap.UpdateFace();
		avatar.transform.eulerAngles = new Vector3(0, 180, 0);
	}

	void Update ()
	{
		if(!willRotate) return;
		
		Transform[] ts = GetComponentsInChildren<Transform>();
		// Only direct children are turned. Each turns 20 degrees per second about the y axis,
		// regardless of frame rate.
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
		
			Vector3 angles = child.eulerAngles;
			angles.y += 20 * Time.deltaTime;
			child.eulerAngles = angles;		
		}
	}
}
