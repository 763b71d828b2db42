/*
 * Keeps one persistent SaveCore object that owns the PlayerSaveData store, and holds static fields
 * for the personalized-face flow. Instance returns an existing SaveCore from the scene or creates
 * one on a new GameObject. Awake keeps the first SaveCore, destroys later ones, keeps it across
 * scene loads and creates the store. PlayerSaveData and DeletePicturesOnFolder rely on values that
 * Awake sets.
 */
using UnityEngine;
using System.IO;

public class SaveCore : MonoBehaviour
{
    private static SaveCore instance = null;

    public static SaveCore Instance
    {
        get
        {
            if (instance == null)
            {
                // Also finds a SaveCore already placed in the scene whose Awake has not run yet.
                instance = GameObject.FindObjectOfType<SaveCore>();
            }

            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "SaveCore";
                // AddComponent runs Awake immediately on this new active object, so its store
                // exists before Instance returns.
                instance = go.AddComponent<SaveCore>();
            }

            return instance;
        }
    }

    private IPlayerSaveData playerSaveData;
    public static IPlayerSaveData PlayerSaveData
    {
        get
        {
            return Instance.playerSaveData;
        }
    }

    /// <summary>
    /// These are static, so their values persist across scene loads and do not depend on which
    /// SaveCore instance exists.
    /// </summary>
    private static Sprite personalizedFace;

    public static Sprite PersonalizedFace
    {
        get { return personalizedFace; }
        set { personalizedFace = value; }
    }

    private static Sprite personalizedFaceExpression;

    public static Sprite PersonalizedFaceExpression
    {
        get { return personalizedFaceExpression; }
        set { personalizedFaceExpression = value; }
    }

    private static bool isFinishedPersonalizing;

    public static bool IsFinishedPersonalizing
    {
        get { return isFinishedPersonalizing; }
        set { isFinishedPersonalizing = value; }
    }

    private static string personalizedFacePath;

    public static string PersonalizedFacePath
    {
        get { return personalizedFacePath; }
        set { personalizedFacePath = value; }
    }

    private static string personalizedFaceExpressionPath;

    public static string PersonalizedFaceExpressionPath
    {
        get { return personalizedFaceExpressionPath; }
        set { personalizedFaceExpressionPath = value; }
    }

    private static string personalizedFacePortrait;

    public static string PersonalizedFacePortrait
    {
        get { return personalizedFacePortrait; }
        set { personalizedFacePortrait = value; }
    }

    private static string applicationPath;

    /// <summary>
    /// Deletes the pictures saved earlier in the current slot's folder,
    /// persistentDataPath/PlayerHeads/Heads/Slot_N.
    /// </summary>
    public static void DeletePicturesOnFolder()
    {
        int slot = PlayerSaveData.CurrentSelectedSlot;
        // For example, slot 2 gives ".../PlayerHeads/Heads/Slot_2".
        string folderPath = string.Format("{0}/PlayerHeads/Heads/Slot_{1}", applicationPath, slot);

        if (Directory.Exists(folderPath))
        {
            // Only .png files in the top level of the folder are removed; a missing folder does
            // nothing.
            foreach (string file in Directory.GetFiles(folderPath, "*.png"))
            {
                File.Delete(file);
            }
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy takes effect later in the frame, so the lines below still run for the
            // duplicate and set its own store and the same static path.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        playerSaveData = new PlayerSaveData();
        // Cached in a static field so DeletePicturesOnFolder can build paths without an instance.
        applicationPath = Application.persistentDataPath;

    }
}
