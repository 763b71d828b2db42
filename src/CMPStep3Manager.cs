/*
 * Runs step 3, uploading a dunking head shot, in the same way as step 2. Awake registers the
 * instance, and Start highlights step index 2 and shows the upload prompt. AddNormalFace and
 * CleaningFace do nothing while CMPTextTweenController.Instance is animating; otherwise they show
 * the picture swapper and staggered instructions, or the clean-up prompt. BackButton leaves for
 * the PlayerCreationCaptureMain scene.
 */
using UnityEngine;
using System.Collections;

public class CMPStep3Manager : MonoBehaviour
{
    public static CMPStep3Manager Instance
    {
        get { return instance; }
    }
    private static CMPStep3Manager instance = null;

    public CMPTextTweenController cmpTextTweenController = null;

    public GameObject Step3;

    public GameObject PictureSwapper;   
    public GameObject ProceedButton;
    public GameObject TextHolder1;
    public GameObject TextHolder2;
    public GameObject TextHolder3;

    void Awake()
    {
        // Set in Awake so other scripts can reach Instance from their own Start.
        instance = this;
    }

    void Start()
    {
        CMPStepByStepIndicator.Instance.HighLightStep(2);
        cmpTextTweenController.DisplayTextEffect3("Upload a photo of your dunking head shot!", 25, TextHolder1);
    }

    public void Proceed()
    {
        
    }
   
    public void AddNormalFace()
    {
        if (CMPTextTweenController.Instance.isAnimating == true)
        {
            return;
        }

        PictureSwapper.SetActive(true);
        ProceedButton.SetActive(true);
        // Only the first prompt is cleared; the coroutine fills TextHolder3 and TextHolder2.
        cmpTextTweenController.ClearTextHolder(TextHolder1);
        StartCoroutine("AddNormalFaceDelayer");
    }

    IEnumerator AddNormalFaceDelayer()
    {
        TextHolder3.GetComponent<BELNERENTextTweenPrivateController>().DisplayTextEffect3("Tap and drag to set", 25, TextHolder3);
        // Staggers the second instruction 0.4 seconds after the first.
        yield return new WaitForSeconds(0.4f);
        TextHolder2.GetComponent<BELNERENTextTweenPrivateController>().DisplayTextEffect3("Pinch to zoom in/  out in the picture", 25, TextHolder2);
    }

    public void CleaningFace()
    {
        if (CMPTextTweenController.Instance.isAnimating == true)
            return;

        cmpTextTweenController.DisplayTextEffect3("Clean Up Your Photo", 25, TextHolder1);
        // Clears both instruction lines so only the clean-up prompt remains.
        cmpTextTweenController.ClearTextHolder(TextHolder2);
        cmpTextTweenController.ClearTextHolder(TextHolder3);
    }

    public void BackButton()
    {
        SceneLoader.LoadScene("PlayerCreationCaptureMain");
    }

    public void DisableTextHolders()
    {
        TextHolder1.SetActive(false);
        TextHolder2.SetActive(false);
        TextHolder3.SetActive(false);
    }
}
