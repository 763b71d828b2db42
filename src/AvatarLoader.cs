/*
 * Dresses a 3D avatar from a PlayerInfo. Load sets body scale and type, skin, jersey, shoes and
 * face, then picks a random pose. PlayerInfo carries the player, team, jersey side and shoe id.
 * SwitchJerseyHome and SwitchShoes each change one field and redraw only that part. AvatarParts
 * groups the renderers and modifiers these steps use.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
    BasketPlayer _player;
    public BasketPlayer player 
    {
        get
        {
            return _player;
        }
        set
        {            
            _player = value;
        }
    }

    public BasketballTeam team;

    public bool isHome;
    public int shoeId;
    public int teammateID;

}
[System.Serializable]
public class AvatarParts
{
    public FaceSwapper faceSwapper;
    public JerseyModifier jerseyModifier;

    public BodyTypeModifier bodyTypeModifier;

    public Renderer leftShoeRenderer;
    public Renderer rightShoeRenderer;

    public Animator animator;

    public Renderer jerseyRenderer
    {
        get
        {
            return jerseyModifier.jerseyRenderer;
        }
    }

    public Renderer skinRenderer
    {
        get
        {
            return jerseyModifier.skinRenderer;
        }
    }

    /// <summary>
    /// Moves the face, jersey, skin and both shoe renderers onto the same layer, for example the
    /// 3dUIObjects layer used in the roster.
    /// </summary>
    public void SetLayer(int layer)
    {
        faceSwapper.renderer.gameObject.layer = layer;
        jerseyRenderer.gameObject.layer = layer;
        skinRenderer.gameObject.layer = layer;
        leftShoeRenderer.gameObject.layer = layer;
        rightShoeRenderer.gameObject.layer = layer;

    }
}

public class AvatarLoader : MonoBehaviour
{
    public AvatarParts avatarParts;
    public PlayerInfo playerInfo;

    void OnEnable()
    {
    }

    /// <summary>
    /// Animator parameter hashes are computed once and shared by every loader.
    /// </summary>
    static int poseIdHash = Animator.StringToHash("poseId");
    static int changePoseHash = Animator.StringToHash("ChangePose");

    public void ChangeRandomPose()
    {
        // Random.Range with integers excludes the upper bound, so poseId is between 1 and 5.
        int poseId = Random.Range(1,6);
        avatarParts.animator.SetInteger(poseIdHash, poseId);
        avatarParts.animator.SetTrigger(changePoseHash);

        // The face renderer's parent may carry a Selfie. When it does, the Selfie is switched to
        // orthographic and turned toward the camera.
        var selfie = avatarParts.faceSwapper.renderer.transform.parent.gameObject.GetComponent<Selfie>();

        if (selfie != null)
        {
            selfie.isOrtho = true;
            selfie.LookAtCamera();
        }
    }

    public void Load(PlayerInfo _playerInfo)
    {
        playerInfo = _playerInfo;
        // player must be set, because its height scale and body figure are read directly. For
        // example, a heightScale of 1.1 scales the body up by 10% on every axis.
        avatarParts.bodyTypeModifier.transform.localScale = Vector3.one * playerInfo.player.heightScale;
        avatarParts.bodyTypeModifier.ChangeBodyType(null, playerInfo.player.bodyFigureIndex);
        avatarParts.jerseyModifier.UpdateSkinInfo(playerInfo.player);
        UpdateJersey();
        UpdateShoes();
        avatarParts.faceSwapper.InitializeFrontHeadOnly(playerInfo.player);
        ChangeRandomPose();
    }

    public void UpdateJersey()
    {
        avatarParts.jerseyModifier.UpdateTextureInfo(playerInfo.team, playerInfo.player, playerInfo.isHome, false);
    }

    public void SwitchJerseyHome(bool isHome)
    {
        playerInfo.isHome = isHome;
        avatarParts.jerseyModifier.UpdateTextureInfo(playerInfo.team, playerInfo.player, playerInfo.isHome, false);
    }

    public void SwitchShoes(int shoeId)
    {
        playerInfo.shoeId = shoeId;
        UpdateShoes();
    }

    /// <summary>
    /// An unknown shoe id leaves the current textures in place, and both shoes always get the same
    /// texture. The item cache is cleared in every case.
    /// </summary>
    public void UpdateShoes()
    {
        var shoeItem = ItemConfig.instance.GetShoeItem(playerInfo.shoeId);
        if (shoeItem != null)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // texture change does not spread to other avatars sharing the material.
            var material = avatarParts.leftShoeRenderer.material;
            var texture = shoeItem.mainTexture.asset as Texture;

            avatarParts.rightShoeRenderer.material.mainTexture = texture;
            material.mainTexture = texture;
        }

        ItemConfig.ClearCache();
    }

    private void OnDestroy()
    {
    }
}
