using UnityEngine;

/// <summary>
/// Runs step 4, skin tone and back of the head, and step 5, name and number, as two panels in the
/// personalise scene. isAnimating is true while the step 4 panels tween, and blocks its buttons.
/// </summary>
public class CMPStep4and5Manager : MonoBehaviour
{
    public static CMPStep4and5Manager Instance
    {
        get { return instance; }
    }
    private static CMPStep4and5Manager instance = null;

    public GameObject step4;
    public GameObject step5;

    public bool isAnimating;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        CMPStepByStepIndicator.Instance.HighLightStep(3);
    }

    /// <summary>
    /// Turns the avatar to the camera so the face is seen.
    /// </summary>
    public void ShowFace()
    {
        FacePersonalizeController.Instance.avatarCustomizer.RotateAvatar(FacingDirection.South, false);
    }

    /// <summary>
    /// Redraws the face for the way the avatar now faces.
    /// </summary>
    public void UpdateFace()
    {
        FacePersonalizeController.Instance.faceSwapper.UpdateFace();
    }

    /// <summary>
    /// Button target: picks the back-of-head sprite and turns the avatar round to show it.
    /// </summary>
    public void SelectBackHead(int index)
    {
        if (isAnimating)
            return;

        FacePersonalizeController face = FacePersonalizeController.Instance;
        face.backFaceIndex = index;
        face.faceSwapper.back.backFaceIndex = index;
        face.faceSwapper.back.HeadSprite = BodyMaterialsCollectionBox.Instance.backSprites[index];
        face.avatarCustomizer.RotateAvatar(FacingDirection.North, false);
        UpdateFace();
    }

    /// <summary>
    /// Button target: slides the step 4 panels out; step 5 follows when they are gone.
    /// </summary>
    public void Proceed()
    {
        if (isAnimating)
            return;

        CMPStepByStepIndicator.Instance.HighLightStep(4);
        CMPSkinToneAndBackHeadTweenController.Instance.Hide();
    }
}
