/*
 * Chooses the head sprite, position and horizontal flip for a character's face from the facing
 * direction in a PlayerDirection and the current face mode. Heads are first built by
 * InitializeHeads or InitializeFrontHeadOnly, which load each sprite from a file on disk or from
 * Resources. Update polls the facing direction every frame and redraws only when it changes, and
 * ChangeFaceMode redraws at once. previousDirection is written after UpdateFace runs, so the North
 * and South branches can still see the direction that came before. With ExecuteInEditMode, Awake
 * and Update also run in the editor, so direction, renderer and faceTransform must be assigned
 * there too.
 */
using UnityEngine;
using System.IO;

[ExecuteInEditMode]
public class FaceSwapper : MonoBehaviour
{
    /// <summary>
    /// Expression modes change the sprite only in side and front views; the North, NorthEast and
    /// NorthWest views always show the back sprite.
    /// </summary>
    public enum FaceMode {normal, expression1, expression2};

    /// <summary>
    /// Starts as normal in Awake and is changed only through ChangeFaceMode.
    /// </summary>
    private FaceMode faceMode;

    public Head back;
    public Head side;
    public Head front;
    public Head exp1;
    public Head exp2;
    public SpriteRenderer renderer;
    public Transform faceTransform;

    public PlayerDirection direction;

    /// <summary>
    /// The direction Update saw on the previous frame. It decides the flip and offset kept when the
    /// character turns to straight North or South.
    /// </summary>
    private FacingDirection previousDirection;

    /// <summary>
    /// Only the back head is built with isBack set, so only it is picked by backFaceIndex. Unlike
    /// InitializeFrontHeadOnly, this does not call UpdateFace, so the renderer keeps its old sprite
    /// until the direction or mode next changes.
    /// </summary>
    public void InitializeHeads(Head backTmp, Head sideTmp, Head frontTmp, Head exp1Tmp, Head exp2Tmp)
    {
        initializeHead(out back, backTmp, true);
        initializeHead(out side, sideTmp);
        initializeHead(out front, frontTmp);
        initializeHead(out exp1, exp1Tmp);
        initializeHead(out exp2, exp2Tmp);
    }

    /// <summary>
    /// For avatars that face the camera: only the front head is loaded, and every view shows it.
    /// </summary>
    public void InitializeFrontHeadOnly(BasketPlayer player)
    {
        initializeHead(out front, player.frontHead);
        // All five fields now point to one Head object, so back views and expressions also show
        // the front sprite.
        back = side = exp1 = exp2 = front;
        UpdateFace();
    }

    /// <summary>
    /// Copies the location and both offsets. A path containing "PlayerHeads" is read as a file on
    /// disk, except for the back head, which is picked by backFaceIndex. Any other path is loaded
    /// through Resources. A null location, or a file no longer on disk, leaves HeadSprite unset.
    /// </summary>
    private void initializeHead(out Head head, Head tmp, bool isBack = false)
    {
        // A new Head is built each time, so later changes to tmp do not reach the stored head.
        head = new Head();
        head.HeadLocation = tmp.HeadLocation;
        head.offset = tmp.offset;
        head.offsetReversed = tmp.offsetReversed;

        var headLocation = "";
        headLocation = tmp.HeadLocation;
        if (headLocation != null)
        {
            // The match is a case-sensitive substring test anywhere in the path.
            if (headLocation.Contains("PlayerHeads"))
            {
                if (isBack == true)
                {
                    head.HeadSprite = BodyMaterialsCollectionBox.Instance.backSprites[tmp.backFaceIndex];
                }
                else
                {
                    Texture2D headTexture = LoadPNG(tmp.HeadLocation);
                    if (headTexture != null)
                        head.HeadSprite = Sprite.Create(headTexture, new Rect(0, 0, headTexture.width, headTexture.height), new Vector2(0.5f, 0.5f));
                }
            }
            else
            {
                // Resources.Load returns null when no sprite exists at that path, which leaves the
                // head blank.
                head.HeadSprite = Resources.Load<Sprite>(tmp.HeadLocation);
            }
        }
    }

    /// <summary>
    /// Returns null when the file does not exist; otherwise returns the texture decoded from the
    /// file bytes.
    /// </summary>
    public Texture2D LoadPNG(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            // The 2x2 size is only a starting value, because LoadImage replaces it with the
            // image's own size.
            tex = new Texture2D(2, 2, TextureFormat.ARGB32, false)
            {
                mipMapBias = -0.5f,
                anisoLevel = 9
            };
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }
        return tex;
    }

    public FaceMode CurrentFaceMode()
    {
        return this.faceMode;
    }

    /// <summary>
    /// Resets to the normal mode and draws once, so the face is correct before the first direction
    /// change.
    /// </summary>
    void Awake()
    {
        faceMode = FaceMode.normal;
        UpdateFace();
    }

    void Update()
    {
        // Comparing against the last frame limits redraws to frames where the direction actually
        // changed.
        if (previousDirection != direction.facingDirection)
        {
            UpdateFace();
        }

        previousDirection = direction.facingDirection;
    }

    /// <summary>
    /// The renderer stays blank until the next UpdateFace, which happens on a direction or mode
    /// change.
    /// </summary>
    public void ClearRenderer()
    {
        renderer.sprite = null;
    }

    public void ChangeFaceMode(FaceMode mode)
    {
        this.faceMode = mode;
        UpdateFace();
    }

    /// <summary>
    /// A negative x scale mirrors the face horizontally. It is always paired with a head's
    /// offsetReversed, and the normal scale with offset.
    /// </summary>
    private Vector3 scaleNormal = new Vector3(1f, 1f, 1f);
    private Vector3 scaleReverse = new Vector3(-1f, 1f, 1f);

    /// <summary>
    /// For example, facing East in expression1 gives scale (-1,1,1), position side.offsetReversed
    /// and the exp1 sprite. A direction not listed below leaves the transform and sprite as they
    /// were.
    /// </summary>
    public void UpdateFace()
    {
        if (direction.facingDirection == FacingDirection.NorthEast)
        {
            faceTransform.localScale = scaleReverse;
            faceTransform.localPosition = back.offsetReversed;
            renderer.sprite = back.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.NorthWest)
        {
            faceTransform.localScale = scaleNormal;
            faceTransform.localPosition = back.offset;
            renderer.sprite = back.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.East)
        {
            faceTransform.localScale = scaleReverse;
            faceTransform.localPosition = side.offsetReversed;
            if (faceMode == FaceMode.expression1)
                renderer.sprite = exp1.HeadSprite;
            else if (faceMode == FaceMode.expression2)
                renderer.sprite = exp2.HeadSprite;
            else
                renderer.sprite = side.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.West)
        {
            faceTransform.localScale = scaleNormal;
            faceTransform.localPosition = side.offset;
            if (faceMode == FaceMode.expression1)
                renderer.sprite = exp1.HeadSprite;
            else if (faceMode == FaceMode.expression2)
                renderer.sprite = exp2.HeadSprite;
            else
                renderer.sprite = side.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.SouthEast)
        {
            faceTransform.localScale = scaleReverse;
            faceTransform.localPosition = front.offsetReversed;
            if (faceMode == FaceMode.expression1)
                renderer.sprite = exp1.HeadSprite;
            else if (faceMode == FaceMode.expression2)
                renderer.sprite = exp2.HeadSprite;
            else
                renderer.sprite = front.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.SouthWest)
        {
            faceTransform.localScale = scaleNormal;
            faceTransform.localPosition = front.offset;
            if (faceMode == FaceMode.expression1)
                renderer.sprite = exp1.HeadSprite;
            else if (faceMode == FaceMode.expression2)
                renderer.sprite = exp2.HeadSprite;
            else
                renderer.sprite = front.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.South)
        {
            // Straight South keeps the flip of the diagonal it came from. Coming from SouthEast it
            // stays reversed. From any other direction, or when called from ChangeFaceMode while
            // already facing South, the transform stays as it was and only the sprite changes.
            if (previousDirection == FacingDirection.SouthEast)
            {
                faceTransform.localPosition = front.offsetReversed;
                faceTransform.localScale = scaleReverse;

            }
            else if (previousDirection == FacingDirection.SouthWest)
            {
                faceTransform.localPosition = front.offset;
                faceTransform.localScale = scaleNormal;
            }
            if (faceMode == FaceMode.expression1)
                renderer.sprite = exp1.HeadSprite;
            else if (faceMode == FaceMode.expression2)
                renderer.sprite = exp2.HeadSprite;
            else
                renderer.sprite = front.HeadSprite;
        }
        else if (direction.facingDirection == FacingDirection.North)
        {
            // Straight North follows the same rule with the back head, and it ignores the face
            // mode.
            if (previousDirection == FacingDirection.NorthEast)
            {
                faceTransform.localPosition = back.offsetReversed;
                faceTransform.localScale = scaleReverse;

            }
            else if (previousDirection == FacingDirection.NorthWest)
            {
                faceTransform.localPosition = back.offset;
                faceTransform.localScale = scaleNormal;
            }

            renderer.sprite = back.HeadSprite;
        }
    }
}
