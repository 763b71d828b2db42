/*
 * Makes this GameObject a confirm-to-choose team button. On the first OnEnable it adds a Button
 * whose click runs OnButtonClick, which ignores clicks during a text animation and otherwise asks
 * the modal panel for confirmation. Confirming parses the GameObject's name as a Teams value into
 * the save data. In PlayerCreationCaptureMain it then proceeds through the step manager. In
 * CreateMyPlayer it marks the selected slot as holding a character, copies this button's sprite
 * onto the slot's "Team" child, and, when the slot's player has data, copies that player into the
 * face controller and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class CMPTeamButton : MonoBehaviour {
/// <summary>
/// Fetched in Awake so it is ready before any click can arrive.
/// </summary>
private ModalPanel modalPanel;
	
	string Question;
	string Header;
	UnityAction YesFunction;
	UnityAction NoFunction;
	/// <summary>
	/// Keeps a later OnEnable from adding a second Button and listener.
	/// </summary>
	bool ButtonsAdded;

	BasketPlayer player;
	
	void Awake(){
		modalPanel = ModalPanel.Instance();
	}
	
	void Start(){
		UnityAction YesAction = OnButtonClick;
	}
	
	void OnEnable(){
		if(!ButtonsAdded){
			ButtonsAdded = true;
			gameObject.AddComponent<Button>();
			gameObject.GetComponent<Button>().onClick.AddListener (()=>OnButtonClick());
		}
	}
	
	void OnButtonClick()
	{
		// Clicks during a text animation are dropped, so no confirmation opens while letters are
		// still being spelled out.
		if (CMPTextTweenController.Instance.isAnimating) {
			return;
		}
		Question = "Are you sure you want to choose this team?";
		NoFunction =  SelectTeamNo;
		YesFunction = SelectTeamYes;
		modalPanel.Choice (Question,YesFunction,NoFunction);

	}

	void SelectTeamYes(){
		Image ThisImageComponent = GetComponent<Image>();
		string TeamName = this.transform.gameObject.name.ToString();
		// The GameObject name must exactly match a Teams member, case included; otherwise
		// Enum.Parse throws and nothing after this line runs.
		SaveCore.PlayerSaveData.CurrentSelectedTeam = (Teams)Enum .Parse( typeof(Teams),TeamName);

		// Only these two scene names are handled; in any other scene only the team choice is
		// saved.
		if (Application.loadedLevelName == "PlayerCreationCaptureMain") {
			CMPStep1and2Manager.Instance.Proceed();
		} else if (Application.loadedLevelName == "CreateMyPlayer") {
			// Relies on a slot having been selected first; both the slot status and the logo image
			// are set on it.
			GameObject ButtonSlotSelected = CreateMyPlayerButtonsManager.Instance.SlotButtonSelected;
			GameObject TeamLogoHolder = CreateMyPlayerButtonsManager.Instance.SlotButtonSelected.transform.FindChild("Team").gameObject;
			ButtonSlotSelected.GetComponent<CMPSlotStatus>().slotStatus = SlotStatus.WithCharacter;
			Image LoadedTeamLogoHolder = TeamLogoHolder.GetComponent<Image>();
			LoadedTeamLogoHolder.sprite = ThisImageComponent.sprite;
			// Only a slot player with data is copied, saved and followed by the slot list; the
			// prompt text is shown either way.
			if(CreateMyPlayerButtonsManager.Instance.player.hasData){
				PassData ();
				CreateMyPlayerButtonsManager.Instance.ShowMyPlayerSlots();
			}
			CMPTextTweenController.Instance.DisplayTextEffect1("CHOOSE A PLAYER SLOT", 40, CreateMyPlayerButtonsManager.Instance.TextHolder);
		}
	}
	/// <summary>
	/// Declining leaves the saved team and the slot unchanged.
	/// </summary>
	void SelectTeamNo(){

	}

	/// <summary>
	/// Copies the selected slot's player field by field into FacePersonalizeController, then calls
	/// SaveNewPlayer, so every value must be set before that last call. The jersey number comes
	/// from teams[0], so the player needs at least one team entry.
	/// </summary>
	void PassData(){
		
		player = CreateMyPlayerButtonsManager.Instance.player;
		
		FacePersonalizeController.Instance.firstName = player.firstName;
		FacePersonalizeController.Instance.lastName = player.lastName;
		FacePersonalizeController.Instance.jerseyNumber = player.teams[0].jerseyNumber;
		// Uses the team just chosen in SelectTeamYes, not a team stored on the player.
		FacePersonalizeController.Instance.team = SaveCore.PlayerSaveData.CurrentSelectedTeam;
		FacePersonalizeController.Instance.teams = player.teams;
		FacePersonalizeController.Instance.position = player.position;
		FacePersonalizeController.Instance.isLockedByDefault = player.isLockedByDefault;
		FacePersonalizeController.Instance.bodyMaterial = player.bodyMaterial;
		FacePersonalizeController.Instance.speed = player.speed;
		FacePersonalizeController.Instance.dunk = player.dunk;
		FacePersonalizeController.Instance.threePoints = player.threePoints;
		FacePersonalizeController.Instance.pass =  player.pass;
		FacePersonalizeController.Instance.dribble = player.dribble;
		FacePersonalizeController.Instance.steal = player.steal;
		FacePersonalizeController.Instance.block = player.block;
		FacePersonalizeController.Instance.rebound = player.rebound;
		FacePersonalizeController.Instance.bodyFigureIndex = player.bodyFigureIndex;
		FacePersonalizeController.Instance.height = player.height;
		FacePersonalizeController.Instance.isLefty = player.isLefty;
		FacePersonalizeController.Instance.jumpshotLeap = player.jumpshotLeap;
		FacePersonalizeController.Instance.activeConferences =player.activeConferences;
		FacePersonalizeController.Instance.frontHead = player.frontHead.HeadSprite;
		FacePersonalizeController.Instance.frontOffset = player.frontHead.offset;
		FacePersonalizeController.Instance.frontOffsetReversed =player.frontHead.offsetReversed;
		FacePersonalizeController.Instance.sideHead = player.sideHead.HeadSprite;
		FacePersonalizeController.Instance.sideOffSet = player.sideHead.offset;
		FacePersonalizeController.Instance.sideOffsetReversed = player.sideHead.offsetReversed;
		FacePersonalizeController.Instance.backHead = player.backHead.HeadSprite;
		FacePersonalizeController.Instance.backOffSet = player.backHead.offset;
		FacePersonalizeController.Instance.backOffsetReversed = player.backHead.offsetReversed;
		FacePersonalizeController.Instance.exp1Head = player.exp1Head.HeadSprite;
		FacePersonalizeController.Instance.exp1OffSet = player.exp1Head.offset;
		FacePersonalizeController.Instance.exp1OffsetReversed = player.exp1Head.offsetReversed;
		FacePersonalizeController.Instance.exp2Head = player.exp2Head.HeadSprite;
		FacePersonalizeController.Instance.exp2OffSet = player.exp2Head.offset;
		FacePersonalizeController.Instance.exp2OffsetReversed = player.exp2Head.offsetReversed;
		FacePersonalizeController.Instance.materialIndex = player.materialIndex;
		FacePersonalizeController.Instance.backFaceIndex = player.backHead.backFaceIndex;
		FacePersonalizeController.Instance.hasData = player.hasData;
		// Set before SaveNewPlayer so the save can use the front and expression heads' locations.
		SaveCore.PersonalizedFacePath = player.frontHead.HeadLocation;
		SaveCore.PersonalizedFaceExpressionPath = player.exp1Head.HeadLocation;
		FacePersonalizeController.Instance.SaveNewPlayer();
	}
}
