/*
 * Gates the CreateMyPlayer scene behind a disclaimer. Once AgreedTermsAndCondition is 1, Show
 * loads that scene directly. Otherwise it pops the disclaimer in with an elastic scale from half
 * to full size over 0.3 seconds and turns off the logo and the main screen's lightning. Hide
 * reverses those four toggles.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DisclaimerPopUpController : MonoBehaviour {

    public GameObject QUAVITIALogo;
    public GameObject BlackBG;
    public GameObject Holder;

    public Button AgreeAndContinueButton;
    public Text AgreeAndContinueText;
    public Scrollbar DisclaimerScrollbar;

    public void OnDisclaimerScrollbarValueChange(float value) {
        // A value of 0.05 enables the button and 0.2 leaves it as it is; nothing here disables it
        // again.
        if (value < 0.1f) {
            AgreeAndContinueButton.interactable = true;
            Color c = AgreeAndContinueText.color;
            // Keeps the text's RGB and raises its alpha to full.
            AgreeAndContinueText.color = new Color(c.r, c.g, c.b, 1);
        }
    }

    public void CancelButtonOnClick() {
        Hide();
    }

    public void AgreeAndContinueButtonOnClick() {
        // Records agreement, so a later Show loads the scene without the popup.
        SaveCore.PlayerSaveData.AgreedTermsAndCondition = 1;
        
    }

    public void Show() {

        if (SaveCore.PlayerSaveData.AgreedTermsAndCondition == 1) {
            SceneLoader.LoadScene("CreateMyPlayer");
        } else {
            Holder.transform.localScale = new Vector3(.5f, .5f, .5f);
            Holder.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutElastic);

            Holder.SetActive(true);
            BlackBG.SetActive(true);
            QUAVITIALogo.SetActive(false);
            MainScreen.Instance.lightning.SetActive(false);
        }
    }

    public void Hide() {
        Holder.SetActive(false);
        BlackBG.SetActive(false);
        QUAVITIALogo.SetActive(true);
        MainScreen.Instance.lightning.SetActive(true);
    }


}
