/*
 * Runs the first two creation steps: choosing a team, then uploading a normal head shot. Awake
 * registers the instance and shows the team prompt, and Start highlights step 0. Proceed moves
 * from step 1 to step 2, switches the camera to orthographic and shows the upload prompt unless a
 * face was already added. AddNormalFace reveals the picture swapper and proceed button, clears
 * both prompts and shows two instructions 0.4 seconds apart. BackButton returns from step 2 to
 * step 1, or from step 1 reloads CreateMyPlayer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CMPStep1and2Manager : MonoBehaviour
{
    public static CMPStep1and2Manager Instance
    {
        get { return instance; }
    }
    private static CMPStep1and2Manager instance = null;

    public CMPTextTweenController cmpTextTweenController = null;

    public GameObject Step1;
    public GameObject Step2;          
    public GameObject PictureSwapper;
    public GameObject ProceedButton;

    public GameObject Step1TextHolder;
    public GameObject Step2TextHolder;
    public GameObject Step2TextHolder2;
    public GameObject Step2TextHolder3;

    /// <summary>
    /// Once set it stays true, so re-entering step 2 after a face was added shows no upload prompt.
    /// </summary>
    bool AddedNormalFace = false;

    void Awake()
    {
        instance = this;
        cmpTextTweenController.DisplayTextEffect2("Choose your Team", 40, Step1TextHolder);  
    }
    
    void Start ()
    {
        CMPStepByStepIndicator.Instance.HighLightStep(0);
    }

    public void Proceed()
    {
        // Does nothing unless step 1 is showing.
        if (Step1.activeSelf)
        {
            Step1.SetActive(false);
            // CMPSelectTeamContent's OnEnable sets the camera back to perspective.
            Camera.main.orthographic = true;
            Step2.SetActive(true);
            CMPStepByStepIndicator.Instance.HighLightStep(1);
            if(AddedNormalFace == false)
            {
                cmpTextTweenController.DisplayTextEffect3("Upload a photo of your normal head shot!", 25, Step2TextHolder);
            }
            
        }
    }

    public void AddNormalFace()
    {
        ContinueToAddNormalFace();
    }

    void ContinueToAddNormalFace()
    {
        // Input is ignored while the shared text tween is still animating.
        if (CMPTextTweenController.Instance.isAnimating == true)
        {
            return;
        }

        AddedNormalFace = true;
        PictureSwapper.SetActive(true);
        ProceedButton.SetActive(true);
        cmpTextTweenController.ClearTextHolder(Step1TextHolder);
        cmpTextTweenController.ClearTextHolder(Step2TextHolder);
        // Started by name, so the coroutine's name must stay as written.
        StartCoroutine("AddNormalFaceDelayer");
    }

    IEnumerator AddNormalFaceDelayer()
    {       
        Step2TextHolder3.GetComponent<BELNERENTextTweenPrivateController>().DisplayTextEffect3("Tap and drag to set", 25, Step2TextHolder3);
        // Staggers the second instruction 0.4 seconds after the first.
        yield return new WaitForSeconds(0.4f);
        Step2TextHolder2.GetComponent<BELNERENTextTweenPrivateController>().DisplayTextEffect3("Pinch to zoom in/  out in the picture", 25, Step2TextHolder2);

    }

    public void CleaningFace()
    {
        // Uses the assigned controller's flag, where ContinueToAddNormalFace uses the static
        // Instance.
        if (cmpTextTweenController.isAnimating == true)
            return;

        cmpTextTweenController.DisplayTextEffect3("Clean Up Your Photo", 25, Step2TextHolder);
        cmpTextTweenController.ClearTextHolder(Step2TextHolder2);
        cmpTextTweenController.ClearTextHolder(Step2TextHolder3);

    }

    public void BackButton()
    {
        if (Step1.activeSelf)
        {
            SceneLoader.LoadScene("CreateMyPlayer");
        }
        else if (Step2.activeSelf)
        {
            CMPStepByStepIndicator.Instance.HighLightStep(0);
            Step2.SetActive(false);
            Step1.SetActive(true);
            cmpTextTweenController.DisplayTextEffect2("Choose your Team", 40, Step1TextHolder);    
        }
    }

    public void DisableTextHolders()
    {
        Step1TextHolder.SetActive(false);
        Step2TextHolder.SetActive(false);
        Step2TextHolder2.SetActive(false);
        Step2TextHolder3.SetActive(false);
    }
}
