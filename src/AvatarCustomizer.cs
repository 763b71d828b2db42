using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Dresses the preview avatar of the personalise scene: body figure and skin, jersey, the five
/// heads on its FaceSwapper, and which way it faces. It sits on the avatar root that turns.
/// </summary>
public class AvatarCustomizer : MonoBehaviour {

	public BodyTypeModifier bodyTypeModifier;
	public JerseyModifier jerseyModifier;
	public FaceSwapper faceSwapper;

	public void ChangeBodyFigure (int index) {
		bodyTypeModifier.ChangeBodyFigure(null, index);
	}

	/// <summary>
	/// The home jersey of the player's last team entry, which is the team being created for.
	/// </summary>
	public void ChangeJersey (BasketPlayer player) {
		TeamPlayerData teamData = player.teams[player.teams.Count - 1];
		BasketballTeam team = TeamConfig.LoadResources().GetTeam(teamData.teamID);
		jerseyModifier.UpdateTextureInfo(team, teamData.jerseyNumber, player.lastName, true);
	}

	/// <summary>
	/// With isPersonalized the front head shows the captured face.
	/// </summary>
	public void AddFrontHead (Head head, bool updateFace, bool isPersonalized) {
		if (isPersonalized && SaveCore.PersonalizedFace != null) head.HeadSprite = SaveCore.PersonalizedFace;
		faceSwapper.front = head;
		if (updateFace) faceSwapper.UpdateFace();
	}

	public void AddSideHead (Head head, bool updateFace) {
		faceSwapper.side = head;
		if (updateFace) faceSwapper.UpdateFace();
	}

	/// <summary>
	/// With isPersonalized the back head shows the chosen back-of-head sprite.
	/// </summary>
	public void AddBackHead (Head head, bool updateFace, bool isPersonalized) {
		if (isPersonalized) head.HeadSprite = BodyMaterialsCollectionBox.Instance.backSprites[head.backFaceIndex];
		faceSwapper.back = head;
		if (updateFace) faceSwapper.UpdateFace();
	}

	public void AddExp1Head (Head head, bool updateFace) {
		faceSwapper.exp1 = head;
		if (updateFace) faceSwapper.UpdateFace();
	}

	public void AddExp2Head (Head head, bool updateFace) {
		faceSwapper.exp2 = head;
		if (updateFace) faceSwapper.UpdateFace();
	}

	/// <summary>
	/// Puts the skin material on the body and registers its index in the skin list as the created
	/// player's materialIndex. A missing material leaves the body as it is.
	/// </summary>
	public void DisplayCurrentBodyMatAndRegisterIndex (Material bodyMaterial) {
		if (bodyMaterial == null) return;
		bodyTypeModifier.ChangeBodyType(bodyMaterial);
		int index = Array.IndexOf(BodyMaterialsCollectionBox.Instance.bodyMaterials, bodyMaterial);
		if (index >= 0) FacePersonalizeController.Instance.materialIndex = index;
	}

	/// <summary>
	/// Turns the avatar to face the given way as seen from the main camera (South faces the
	/// camera), at once or over 0.3 s.
	/// </summary>
	public void RotateAvatar (FacingDirection direction, bool immediately) {
		float angle = 0f;
		switch (direction) {
			case FacingDirection.NorthEast: angle = 30f; break;
			case FacingDirection.East: angle = 90f; break;
			case FacingDirection.SouthEast: angle = 150f; break;
			case FacingDirection.South: angle = 180f; break;
			case FacingDirection.SouthWest: angle = 210f; break;
			case FacingDirection.West: angle = 270f; break;
			case FacingDirection.NorthWest: angle = 330f; break;
		}
		// PlayerDirection reads the facing relative to the camera's own turn.
		Vector3 rotation = new Vector3(0f, angle + Camera.main.transform.eulerAngles.y, 0f);
		if (immediately) {
			transform.eulerAngles = rotation;
		} else {
			transform.DORotate(rotation, 0.3f, RotateMode.Fast);
		}
	}
}
