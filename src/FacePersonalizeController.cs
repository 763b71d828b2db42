/*
 * Builds a BasketPlayer for a user-created player from the name, team, position and stat fields
 * set on this component, plus the personalized face sprites held in SaveCore, and shows it on the
 * avatar. Awake records the instance. Start builds five Head entries and the player, and appends a
 * TeamPlayerData for the selected team. In the PlayerPersonalizeView scene, it passes the player
 * to AvatarCustomizer and FaceSwapper. SaveNewPlayer calls SaveJSON, which writes a JSON snapshot
 * of these fields and the face sprite paths to the currently selected save slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class FacePersonalizeController : MonoBehaviour {
    private static FacePersonalizeController instance;
    private PlayerConfig playerConfig;
    private DefaultStatConfig defaultStatConfig;

    public static FacePersonalizeController Instance {
        get { return instance; }
    }

    /// <summary>
    /// Base for created-player indices; the selected slot is added to it, so slot 3 gives 1000003.
    /// </summary>
    private int currentIndex = 1000000;
    public AvatarCustomizer avatarCustomizer;

    public string firstName;
    public string lastName;

    public int jerseyNumber;
    public Teams team;

    public List<TeamPlayerData> teams;

    public BasketballPosition position;
    public bool isLockedByDefault;
    public Material bodyMaterial;
    public float speed;
    public float dunk;
    public float threePoints;
    public float pass;
    public float dribble;
    public float steal;
    public float block;
    public float rebound;
    public int bodyFigureIndex;
    public int height;
    public float jumpshotLeap = 1f;
    public bool isLefty;

    public int activeConferences = 32767;

    private bool isStarter;

    /// <summary>
    /// Each head view has an offset and a reversed offset; the defaults differ only in the sign of
    /// x.
    /// </summary>
    public Vector3 frontOffset = new Vector3(0.35f, .45f, .45f);
    public Vector3 frontOffsetReversed = new Vector3(-0.35f, .45f, .45f);
    public Vector3 sideOffSet = new Vector3(0.35f, .45f, .45f);
    public Vector3 sideOffsetReversed = new Vector3(-0.35f, .45f, .45f);
    public Vector3 backOffSet = new Vector3(0.35f, .45f, .45f);
    public Vector3 backOffsetReversed = new Vector3(-0.35f, .45f, .45f);
    public Vector3 exp1OffSet = new Vector3(0.35f, .45f, .45f);
    public Vector3 exp1OffsetReversed = new Vector3(-0.35f, .45f, .45f);
    public Vector3 exp2OffSet = new Vector3(0.35f, .45f, .45f);
    public Vector3 exp2OffsetReversed = new Vector3(-0.35f, .45f, .45f);

    public Sprite frontHead;
    public Sprite sideHead; 
    public Sprite backHead;
    public Sprite exp1Head;
    public Sprite exp2Head; 

    private string currentScene;
    private bool shouldReloadAvatarGameObject;
    private Material currentBodyMaterial;
    private Sprite frontHeadDefault;
    private Sprite sideHeadDefault;
    private Sprite backHeadDefault;
    private bool isHome;
    private Sprite portrait;
    private bool displayTemplate;
    private BasketPlayer player;

    public SpriteRenderer playerface;

    public FaceSwapper faceSwapper;
    public SpriteRenderer faceSprite;

    public int materialIndex;
    public int backFaceIndex;

    public bool hasData;

    /// <summary>
    /// Unity runs Awake before any Start in a loaded scene, so Instance is already set when other
    /// components reach it from their Start.
    /// </summary>
    void Awake() {
        instance = this;
    }

    void Start(){
        CharacterUpdateStats();
    }

    /// <summary>
    /// Front, side and back heads share the personalized face sprite, and the two expression heads
    /// share the expression sprite. Each head takes its own pair of offsets.
    /// </summary>
    void CharacterUpdateStats(){
        Head frontHead = new Head();
        frontHead.HeadSprite2 = SaveCore.PersonalizedFace;
        frontHead.offset = frontOffset;
        frontHead.offsetReversed = frontOffsetReversed;
        
        Head sideHead = new Head();
        sideHead.HeadSprite2 = SaveCore.PersonalizedFace;
        sideHead.offset = sideOffSet;
        sideHead.offsetReversed = sideOffsetReversed;

        Head backHead = new Head();
        backHead.HeadSprite2 = SaveCore.PersonalizedFace;
        backHead.offset = backOffSet;
        backHead.offsetReversed = backOffsetReversed;

        Head exp1Head = new Head();
        exp1Head.HeadSprite2 = SaveCore.PersonalizedFaceExpression;
        exp1Head.offset = exp1OffSet;
        exp1Head.offsetReversed = exp1OffsetReversed;

        Head exp2Head = new Head();
        exp2Head.HeadSprite2 = SaveCore.PersonalizedFaceExpression;
        exp2Head.offset = exp2OffSet;
        exp2Head.offsetReversed = exp2OffsetReversed;

        // Assign BasketPlayer with currently available stats from script
        player = new BasketPlayer();
        // Base plus slot, the same value SaveJSON writes as currentIndex.
        player.currentIndex = currentIndex+SaveCore.PlayerSaveData.CurrentSelectedSlot;
        player.firstName = firstName;
        player.lastName = lastName;
        player.team = team;
        player.position = position;
        player.isLockedByDefault = isLockedByDefault;
        player.bodyMaterial2 = bodyMaterial;
        player.isStarter = isStarter;
        player.speed = speed;
        player.dunk = dunk;
        player.threePoints = threePoints;
        player.pass = pass;
        player.dribble = dribble;
        player.steal = steal;
        player.block = block;
        player.rebound = rebound;
        player.bodyFigureIndex = bodyFigureIndex;
        player.height = height;
        player.isLefty = isLefty;
        player.jumpshotLeap = jumpshotLeap;
        player.activeConferences = activeConferences;
        player.frontHead = frontHead;
        player.sideHead = sideHead;
        player.backHead = backHead;
        player.exp1Head = exp1Head;
        player.exp2Head = exp2Head;
        
        // Appended rather than replacing the list, so any entries assigned to teams in the
        // inspector stay ahead of it, and each call adds one more entry.
        TeamPlayerData teamData = new TeamPlayerData();
        teamData.teamID = SaveCore.PlayerSaveData.CurrentSelectedTeam;
        teamData.jerseyNumber = jerseyNumber;
        teamData.portraitLocation = SaveCore.PersonalizedFacePortrait;
        teams.Add(teamData);

        player.teams = teams;

        // Only this scene has the face sprite shown directly; LoadAvatar checks the same scene
        // name.
        if(Application.loadedLevelName == "PlayerPersonalizeView"){
            faceSprite.sprite = SaveCore.PersonalizedFace;
        }
        LoadAvatar(player);
    }

    /// <summary>
    /// Stores the face sprites as file paths from SaveCore rather than as sprites. fHead and eHead
    /// each hold a path plus offset and offsetReversed objects with X, Y and Z keys.
    /// </summary>
    public void SaveJSON(){
        JSONObject data = new JSONObject();
        JSONObject fData = new JSONObject();
        fData.Add("HeadSprite2Path", SaveCore.PersonalizedFacePath);

        JSONObject foffsetData = new JSONObject();
        foffsetData.Add("X", frontOffset.x);
        foffsetData.Add("Y", frontOffset.y);
        foffsetData.Add("Z", frontOffset.z);

        fData.Add("offset", foffsetData);

        JSONObject freversedOffsetData = new JSONObject();
        freversedOffsetData.Add("X", frontOffsetReversed.x);
        freversedOffsetData.Add("Y", frontOffsetReversed.y);
        freversedOffsetData.Add("Z", frontOffsetReversed.z);

        fData.Add("offsetReversed", freversedOffsetData);

        JSONObject eData = new JSONObject();
        eData.Add("HeadSprite2Path", SaveCore.PersonalizedFaceExpressionPath);

        JSONObject eoffsetData = new JSONObject();
        eoffsetData.Add("X", frontOffset.x);
        eoffsetData.Add("Y", frontOffset.y);
        eoffsetData.Add("Z", frontOffset.z);

        eData.Add("offset", eoffsetData);

        JSONObject ereversedOffsetData = new JSONObject();
        ereversedOffsetData.Add("X", frontOffsetReversed.x);
        ereversedOffsetData.Add("Y", frontOffsetReversed.y);
        ereversedOffsetData.Add("Z", frontOffsetReversed.z);

        eData.Add("offsetReversed", ereversedOffsetData);

        // Written as a string, while the other numbers go in as numbers; slot 2 gives "1000002".
        data.Add("currentIndex", string.Format("{0}", currentIndex+SaveCore.PlayerSaveData.CurrentSelectedSlot));
        data.Add ("firstName", firstName);
        data.Add ("lastName", lastName);
        data.Add ("team", team.ToString());
        data.Add ("position", position.ToString());
        data.Add ("isStarter", isStarter);
        data.Add ("bodyFigureIndex", bodyFigureIndex);
        data.Add ("teamID", team.ToString());
        data.Add ("jerseyNumber", jerseyNumber);
        data.Add ("portraitLocation", SaveCore.PersonalizedFacePortrait);
        data.Add ("fHead", fData);
        data.Add ("eHead", eData);
        data.Add ("materialIndex", materialIndex);
        data.Add ("backFaceIndex", backFaceIndex);
        data.Add ("hasData", hasData);
        // Written as true on every save made here.
        data.Add ("isCreatedPlayer", true);
        // Targets the same slot number that was added into currentIndex above.
        SaveCore.PlayerSaveData.SavePlayerSlotData(SaveCore.PlayerSaveData.CurrentSelectedSlot, data);
    }

    /// <summary>
    /// Does nothing outside PlayerPersonalizeView. Body figure and jersey are set first, then the
    /// five heads and the body material. The avatar is then turned south, and
    /// FaceSwapper.UpdateFace runs last, after every head is in place.
    /// </summary>
    private void LoadAvatar(BasketPlayer player){
        if(Application.loadedLevelName == "PlayerPersonalizeView"){
            avatarCustomizer.ChangeBodyFigure(player.bodyFigureIndex);
            avatarCustomizer.ChangeJersey(player);
            avatarCustomizer.AddFrontHead(player.frontHead, false, true);
            avatarCustomizer.AddSideHead(player.sideHead, false);
            avatarCustomizer.AddBackHead(player.backHead, false, true);
            avatarCustomizer.AddExp1Head(player.exp1Head, false);
            avatarCustomizer.AddExp2Head(player.exp2Head, false);
            avatarCustomizer.DisplayCurrentBodyMatAndRegisterIndex(player.bodyMaterial2);
            avatarCustomizer.RotateAvatar(FacingDirection.South, true);
            faceSwapper.UpdateFace();
        }
    }

    /// <summary>
    /// Only saves; it does not rebuild the player or reload the avatar.
    /// </summary>
    public void SaveNewPlayer(){
        SaveJSON();
    }
}
