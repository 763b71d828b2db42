/*
 * Stores player settings and custom players in Unity PlayerPrefs behind IPlayerSaveData. Each
 * getter re-reads its key, and each setter writes its key and calls PlayerPrefs.Save at once, so
 * the private fields only mirror the last access. Owned slots live as one JsonUtility string of
 * SlotItemCollection, which is parsed, changed and fully rewritten on each call. Each custom
 * player is a JSON object under a "SaveSlot_N" key; GetPlayerData parses it with Boomlagoon.JSON
 * into a BasketPlayer and loads its head images from disk through LoadPNG.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class PlayerSaveData : IPlayerSaveData
{
    private Teams currentSelectedTeam;
    private int selectedSlot;
    private int hadRatedGame;
    private int agreedTermsAndCondition;
    private string playerSlotData;
    private JSONObject jsonCharacterTypeData;

    public int HadRatedGame
    {
        get
        {
            // Returns 0 when the key has never been written.
            hadRatedGame = PlayerPrefs.GetInt("HadRatedGame", 0);

            return hadRatedGame;
        }

        set
        {
            hadRatedGame = value;
            PlayerPrefs.SetInt("HadRatedGame", hadRatedGame);
            PlayerPrefs.Save();
        }
    }

    public int AgreedTermsAndCondition
    {
        get
        {
            agreedTermsAndCondition = PlayerPrefs.GetInt("AgreedTermsAndCondition", 0);

            return agreedTermsAndCondition;
        }

        set
        {
            agreedTermsAndCondition = value;
            PlayerPrefs.SetInt("AgreedTermsAndCondition", agreedTermsAndCondition);
            PlayerPrefs.Save();
        }
    }

    public Teams CurrentSelectedTeam
    {
        get
        {
            // Defaults to "Alaska"; Enum.Parse throws if the stored string is not a Teams member
            // name.
            currentSelectedTeam = (Teams)Enum.Parse(typeof(Teams), PlayerPrefs.GetString("CurrentSelectedTeam", "Alaska"));

            return currentSelectedTeam;
        }

        set
        {
            currentSelectedTeam = value;
            PlayerPrefs.SetString("CurrentSelectedTeam", currentSelectedTeam.ToString());
            PlayerPrefs.Save();
        }
    }

    private int currentSelectedSlot = 1;

    public int CurrentSelectedSlot
    {
        get
        {
            // Defaults to 0 when no slot has been stored.
            selectedSlot = PlayerPrefs.GetInt("CurrentSelectedSlot", 0);
            return selectedSlot;
        }

        set
        {
            selectedSlot = value;
            PlayerPrefs.SetInt("CurrentSelectedSlot", selectedSlot);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Returns the slotNumber of the first equipped item in list order. It returns 0 when nothing
    /// is stored or no item is equipped, because the stored string is checked before the list is
    /// walked.
    /// </summary>
    public int CurrentSlotEquipped
    {
        get
        {
            SlotItemCollection slot = new SlotItemCollection();
            slot = JsonUtility.FromJson<SlotItemCollection>(PlayerPrefs.GetString("SlotItemCollection", string.Empty));

            if (PlayerPrefs.GetString("SlotItemCollection") != string.Empty)
            {
                for (int j = 0; j < slot.slotItems.Count; j++)
                {
                    if (slot.slotItems[j].isEquipped == true)
                    {
                        return slot.slotItems[j].slotNumber;
                    }
                }
            }
            return 0;
            
        }

        // Clears every isEquipped flag and then sets it on items whose slotNumber equals value.
        // For example, with slots 1 (equipped) and 3, setting 3 leaves only 3 equipped; a value
        // that is not in the list leaves none equipped.
        set
        {
            SlotItemCollection slot = new SlotItemCollection();
            if (PlayerPrefs.GetString("SlotItemCollection", string.Empty) != string.Empty)
            {
                slot = JsonUtility.FromJson<SlotItemCollection>(PlayerPrefs.GetString("SlotItemCollection"));
            }

            for (int i = 0; i < slot.slotItems.Count; i++)
            {
                slot.slotItems[i].isEquipped = false;
            }

            for (int i = 0; i < slot.slotItems.Count; i++)
            {
                if (slot.slotItems[i].slotNumber == value)
                {
                    slot.slotItems[i].isEquipped = true;
                }
            }
            // The whole collection is reserialized and overwrites the previous string.
            PlayerPrefs.SetString("SlotItemCollection", JsonUtility.ToJson(slot));
            PlayerPrefs.Save();
        }
    }
    
    public string PlayerSlotData
    {
        get
        {
            // When nothing is stored, the default is five entries with empty name and team: the
            // first two have slotstatus 1 and the last three have slotstatus 2.
            playerSlotData = PlayerPrefs.GetString("PlayerSlotData", "{\"Info\":[{\"name\":\"\",\"team\":\"\",\"slotstatus\":1},{\"name\":\"\",\"team\":\"\",\"slotstatus\":1},{\"name\":\"\",\"team\":\"\",\"slotstatus\":2},{\"name\":\"\",\"team\":\"\",\"slotstatus\":2},{\"name\":\"\",\"team\":\"\",\"slotstatus\":2}]}");

            return playerSlotData;
        }

        set
        {
            playerSlotData = value;
            PlayerPrefs.SetString("PlayerSlotData", playerSlotData);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Writes the player JSON under "SaveSlot_N", replacing anything already in that slot, and logs
    /// it first.
    /// </summary>
    public void SavePlayerSlotData(int slotNumber, JSONObject playerObj)
    {
        Debug.Log(playerObj.ToString());
        PlayerPrefs.SetString(string.Format("SaveSlot_{0}", slotNumber), playerObj.ToString());
        PlayerPrefs.Save();
    }

    public void DeletePlayerData(int slotNumber)
    {
        // After this, GetPlayerData returns null for the slot.
        PlayerPrefs.DeleteKey(string.Format("SaveSlot_{0}", slotNumber));
    }

    /// <summary>
    /// Returns null for an empty slot. Otherwise it expects top-level "fHead" and "eHead" objects,
    /// each with "offset", "offsetReversed" and "HeadSprite2Path", plus the player fields read
    /// below; a missing object or a bad enum name throws.
    /// </summary>
    public BasketPlayer GetPlayerData(int slotNumber)
    {
        string playerDetails = PlayerPrefs.GetString(string.Format("SaveSlot_{0}", slotNumber), string.Empty);

        if (playerDetails == string.Empty)
        {
            return null;
        }

        JSONObject playerObject = JSONObject.Parse(playerDetails);

        JSONObject frontHead = playerObject.GetObject("fHead");
        JSONObject frontOffset = frontHead.GetObject("offset");
        JSONObject frontOffsetFlipped = frontHead.GetObject("offsetReversed");

        JSONObject expression1Head = playerObject.GetObject("eHead");
        JSONObject expression1Offset = expression1Head.GetObject("offset");
        JSONObject expression1OffsetFlipped = expression1Head.GetObject("offsetReversed");

        Texture2D frontHeadTexture = null;
        // LoadPNG returns null when the file is missing, so the sprite below stays null.
        frontHeadTexture = LoadPNG(frontHead.GetString("HeadSprite2Path"));

        Texture2D expressionHeadTexture = null;
        expressionHeadTexture = LoadPNG(expression1Head.GetString("HeadSprite2Path"));

        Sprite frontSprite = null;
        if (frontHeadTexture != null)
            frontSprite = Sprite.Create(frontHeadTexture, new Rect(0, 0, frontHeadTexture.width, frontHeadTexture.height), new Vector3(0.5f, 0.5f));

        Sprite expressionSprite = null;
        if (expressionHeadTexture != null)
            expressionSprite = Sprite.Create(expressionHeadTexture, new Rect(0, 0, expressionHeadTexture.width, expressionHeadTexture.height), new Vector3(0.5f, 0.5f));

        Head frontHeadSprite = new Head();

        frontHeadSprite.HeadSprite2 = frontSprite;
        frontHeadSprite.offset = new Vector3((float)frontOffset.GetNumber("X"), (float)frontOffset.GetNumber("Y"), (float)frontOffset.GetNumber("Z"));
        frontHeadSprite.offsetReversed = new Vector3((float)frontOffsetFlipped.GetNumber("X"), (float)frontOffsetFlipped.GetNumber("Y"),
            (float)frontOffsetFlipped.GetNumber("Z"));

        // The side and back heads reuse the front sprite. All five heads take their offset and
        // offsetReversed values from fHead.
        Head sideHeadSprite = new Head();
        sideHeadSprite.HeadSprite2 = frontSprite;
        sideHeadSprite.offset = new Vector3((float)frontOffset.GetNumber("X"), (float)frontOffset.GetNumber("Y"), (float)frontOffset.GetNumber("Z"));
        sideHeadSprite.offsetReversed = new Vector3((float)frontOffsetFlipped.GetNumber("X"), (float)frontOffsetFlipped.GetNumber("Y"),
            (float)frontOffsetFlipped.GetNumber("Z"));

        Head backHeadSprite = new Head();
        backHeadSprite.HeadSprite2 = frontSprite;
        backHeadSprite.offset = new Vector3((float)frontOffset.GetNumber("X"), (float)frontOffset.GetNumber("Y"), (float)frontOffset.GetNumber("Z"));
        backHeadSprite.offsetReversed = new Vector3((float)frontOffsetFlipped.GetNumber("X"), (float)frontOffsetFlipped.GetNumber("Y"),
            (float)frontOffsetFlipped.GetNumber("Z"));

        // backFaceIndex is read from the top level of the player object, not from a head object.
        backHeadSprite.backFaceIndex = (int)playerObject.GetNumber("backFaceIndex");

        Head expressionHeadSprite = new Head();
        expressionHeadSprite.HeadSprite2 = expressionSprite;
        expressionHeadSprite.offset = new Vector3((float)frontOffset.GetNumber("X"), (float)frontOffset.GetNumber("Y"), (float)frontOffset.GetNumber("Z"));
        expressionHeadSprite.offsetReversed = new Vector3((float)frontOffsetFlipped.GetNumber("X"), (float)frontOffsetFlipped.GetNumber("Y"),
            (float)frontOffsetFlipped.GetNumber("Z"));

        Head expressionHead2Sprite = new Head();
        expressionHead2Sprite.HeadSprite2 = expressionSprite;
        expressionHead2Sprite.offset = new Vector3((float)frontOffset.GetNumber("X"), (float)frontOffset.GetNumber("Y"), (float)frontOffset.GetNumber("Z"));
        expressionHead2Sprite.offsetReversed = new Vector3((float)frontOffsetFlipped.GetNumber("X"), (float)frontOffsetFlipped.GetNumber("Y"),
            (float)frontOffsetFlipped.GetNumber("Z"));

        string directoryPath = string.Empty;
        directoryPath = Application.persistentDataPath;

        Material[] materialArray = Resources.LoadAll<Material>("Skins");

        BasketPlayer newPlayerData = new BasketPlayer();
        newPlayerData.firstName    = playerObject.GetString("firstName");
        newPlayerData.lastName     = playerObject.GetString("lastName");

        // The single "team" string fills both currentTeam and team.
        newPlayerData.currentTeam  = (Teams)Enum.Parse(typeof(Teams), playerObject.GetString("team"));
        newPlayerData.team         = (Teams)Enum.Parse(typeof(Teams), playerObject.GetString("team"));
        newPlayerData.position     = (BasketballPosition)Enum.Parse(typeof(BasketballPosition), playerObject.GetString("position"));
        newPlayerData.isLockedByDefault = false;

        // materialIndex indexes the shared bodyMaterials array directly, so an out-of-range value
        // throws.
        newPlayerData.bodyMaterial2 = BodyMaterialsCollectionBox.Instance.bodyMaterials[(int)playerObject.GetNumber("materialIndex")];

        newPlayerData.isStarter = playerObject.GetBoolean("isStarter");
        // currentIndex is stored as a string, and int.Parse throws if it is not an integer.
        newPlayerData.currentIndex = int.Parse(playerObject.GetString("currentIndex"));

        // Ratings and body stats are fixed here rather than saved: every rating is 5, height is
        // 70, and the player is right-handed.
        newPlayerData.speed        = 5.0f;
        newPlayerData.dunk         = 5.0f;
        newPlayerData.threePoints  = 5.0f;
        newPlayerData.pass         = 5.0f;
        newPlayerData.dribble      = 5.0f;
        newPlayerData.steal        = 5.0f;
        newPlayerData.block        = 5.0f;
        newPlayerData.rebound      = 5.0f;

        newPlayerData.bodyFigureIndex = (int)playerObject.GetNumber("bodyFigureIndex");
        newPlayerData.height       = 70;

        newPlayerData.isLefty      = false;
        newPlayerData.jumpshotLeap = 1f;

        newPlayerData.activeConferences = 1;

        newPlayerData.frontHead = frontHeadSprite;
        newPlayerData.sideHead = sideHeadSprite;
        newPlayerData.backHead = backHeadSprite;
        newPlayerData.exp1Head = expressionHeadSprite;
        newPlayerData.exp2Head = expressionHead2Sprite;

        // Each head keeps the path its sprite came from: fHead's path for the first three heads
        // and eHead's path for the two expression heads.
        newPlayerData.frontHead.HeadLocation =  frontHead.GetString("HeadSprite2Path");
        newPlayerData.sideHead.HeadLocation =  frontHead.GetString("HeadSprite2Path");
        newPlayerData.backHead.HeadLocation =  frontHead.GetString("HeadSprite2Path");
        newPlayerData.exp1Head.HeadLocation =  expression1Head.GetString("HeadSprite2Path");
        newPlayerData.exp2Head.HeadLocation =  expression1Head.GetString("HeadSprite2Path");


        newPlayerData.materialIndex = (int)playerObject.GetNumber("materialIndex");
        newPlayerData.hasData = playerObject.GetBoolean("hasData");

        newPlayerData.isCreatedPlayer =  playerObject.GetBoolean("isCreatedPlayer");

        // The player belongs to exactly one team entry, built from teamID, jerseyNumber and
        // portraitLocation.
        List<TeamPlayerData> teamPlayerData = new List<TeamPlayerData>();
        TeamPlayerData playerData = new TeamPlayerData();

        playerData.teamID = (Teams)Enum.Parse(typeof(Teams), playerObject.GetString("teamID"));
        playerData.jerseyNumber = (int)playerObject.GetNumber("jerseyNumber");
        playerData.portraitLocation = playerObject.GetString("portraitLocation");
        teamPlayerData.Add(playerData);

        newPlayerData.teams = teamPlayerData;
        return newPlayerData;
    }

    /// <summary>
    /// A slot counts as bought if its number appears in the stored list; the isBought flag is not
    /// checked. An empty or missing list gives false.
    /// </summary>
    public bool IsSlotBought(int slotNumber)
    {
        SlotItemCollection slot = new SlotItemCollection();
        if (PlayerPrefs.GetString("SlotItemCollection", string.Empty) != string.Empty)
        {
            slot = JsonUtility.FromJson<SlotItemCollection>(PlayerPrefs.GetString("SlotItemCollection"));
        }

        if (slot.slotItems.Count <= 0)
        {
            return false;
        }

        bool isBought = false;
        for (int i = 0; i < slot.slotItems.Count; i++)
        {
            if (slot.slotItems[i].slotNumber == slotNumber)
            {
                isBought = true;
            }
        }
        return isBought;
    }

    /// <summary>
    /// Appends a new unequipped item only if the number is not already listed, so repeat purchases
    /// change nothing and do not rewrite PlayerPrefs.
    /// </summary>
    public void BuySlot(int slotNumber)
    {
        SlotItem item = new SlotItem();
        item.slotNumber = slotNumber;
        item.isEquipped = false;
        item.isBought = true;

        SlotItemCollection slot = new SlotItemCollection();

        if (PlayerPrefs.GetString("SlotItemCollection", string.Empty) != string.Empty)
        {
            slot = JsonUtility.FromJson<SlotItemCollection>(PlayerPrefs.GetString("SlotItemCollection"));
        }

        bool isFound = false;

        if (slot != null)
        {
            for (int i = 0; i < slot.slotItems.Count; i++)
            {
                if (slot.slotItems[i].slotNumber == slotNumber)
                {
                    isFound = true;
                }
            }
        }

        if (!isFound)
        {
            slot.slotItems.Add(item);
            PlayerPrefs.SetString("SlotItemCollection", JsonUtility.ToJson(slot));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Returns null, rather than an empty collection, when nothing is stored or the list is empty.
    /// </summary>
    public SlotItemCollection GetSlotItemCollection()
    {
        SlotItemCollection slot = new SlotItemCollection();

        if (PlayerPrefs.GetString("SlotItemCollection", string.Empty) != string.Empty)
        {
            slot = JsonUtility.FromJson<SlotItemCollection>(PlayerPrefs.GetString("SlotItemCollection"));
        }

        if (slot.slotItems.Count <= 0)
        {
            return null;
        }
        return slot;
    }

    /// <summary>
    /// Returns null when no file exists at filePath.
    /// </summary>
    public Texture2D LoadPNG(string filePath)
    {

        Texture2D tex = null;

        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            // The 2x2 size is only a placeholder; no mipmaps are created.
            tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            tex.LoadImage(fileData);//..this will auto-resize the texture dimensions.
        }
        return tex;
    }
}
