/*
 * Runs the intro of the completion screen: a white overlay fades from opaque to clear over 1.5
 * seconds, then hides, and the Facebook info, share and main menu buttons slide up from below with
 * DOTween. Start records each button's editor position before moving it off-screen, so those saved
 * positions are the targets of every later slide-in. The slides are staggered 0.1 seconds apart.
 * The continue action shuts down both audio managers before loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class BELNERENCompleteButtonsManager : MonoBehaviour
{
    public BELNERENFacebookController belnerenFacebookController;
    public Image WhiteBox;
    public GameObject FBInfo;
    public GameObject ShareButton;
    public GameObject MainMenuButton;
    Vector3 FBInfoInitialPosition;
    Vector3 ShareButtonInitialPosition;
    Vector3 MainMenuInitialPosition;

    void Start()
    {
        FBInfoInitialPosition = FBInfo.transform.position;
        ShareButtonInitialPosition = ShareButton.transform.position;
        MainMenuInitialPosition = MainMenuButton.transform.position;
        ResetPosition();
        WhiteBox.color = new Color(1f, 1f, 1f, 1f);
        WhiteBox.DOColor(new Color(1f, 1f, 1f, 0f), 1.5f).OnComplete(DisableWhiteBox);
    }

    void DisableWhiteBox()
    {
        WhiteBox.gameObject.SetActive(false);
        ShowButtons();
    }

    void ResetPosition()
    {
        // Keeps each button's x and z but sets y to -200, so the later DOMove only has to slide it
        // straight back up.
        FBInfo.transform.position = new Vector3(FBInfoInitialPosition.x, -200, FBInfoInitialPosition.z);
        ShareButton.transform.position = new Vector3(ShareButtonInitialPosition.x, -200, ShareButtonInitialPosition.z);
        MainMenuButton.transform.position = new Vector3(MainMenuInitialPosition.x, -200, MainMenuInitialPosition.z);
    }

    public void ShowButtons()
    {
        ResetPosition();
        FBInfo.SetActive(true);
        ShareButton.SetActive(true);
        MainMenuButton.SetActive(true);
        StartCoroutine("ShowButtonsDelay");
    }

    IEnumerator ShowButtonsDelay()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            // With no Facebook login the info panel is still activated but never moved, so it
            // stays at y = -200 and the share button slides in first.
            belnerenFacebookController.SetInit();
            FBInfo.transform.DOMove(FBInfoInitialPosition, .3f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(.1f);
        }
        ShareButton.transform.DOMove(ShareButtonInitialPosition, .3f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(.1f);
        MainMenuButton.transform.DOMove(MainMenuInitialPosition, .3f).SetEase(Ease.OutBack);
    }

    public void ContinueButton()
    {
        // Both audio managers are cleared before the scene change.
        BELNERENPlaylistControllerManager.Instance.DestroyAudio();
        BELNERENMasterAudioManager.Instance.DestroyAudio();
        SceneLoader.LoadScene("ScreenTest");
    }


}
