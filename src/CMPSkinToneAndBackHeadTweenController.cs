/*
 * Animates two UI panels in and out with DOTween. Each holder slides between x = -5 and its
 * recorded start position while its image, its info text and each child image of its content fade
 * between transparent and opaque white. Start records the start positions and calls Show, so Hide
 * relies on the images Show caches. Both directions set CMPStep4and5Manager.Instance.isAnimating
 * to true. Showing clears it when the back-head fade ends, while hiding swaps step4 for step5 and
 * shows CMPInputTweetController once the back-head slide ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class CMPSkinToneAndBackHeadTweenController : MonoBehaviour
{
    public UnityEngine.GameObject SkinToneHolder;
    public UnityEngine.GameObject BackHeadHolder;

    public UnityEngine.GameObject SkinToneContent;
    public UnityEngine.GameObject BackHeadContent;

    public UnityEngine.UI.Text SkinToneInfo;
    public UnityEngine.UI.Text BackHeadInfo;

    private Vector3 SkinToneHolderInitialPosition;
    private Vector3 BackHeadHolderInitianPosition;
    private Image SkinToneHolderImage;
    private Image BackHeadHolderImage;

    /// <summary>
    /// Awake sets this to the instance that woke last, and other scripts read it through Instance.
    /// </summary>
    private static CMPSkinToneAndBackHeadTweenController instance = null;

    public static CMPSkinToneAndBackHeadTweenController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
      
    }

    // Use this for initialization
    void Start()
    {
        // Captured before Show moves the holders, so the return targets are the scene-set
        // positions, and later Show calls reuse them.
        SkinToneHolderInitialPosition = SkinToneHolder.transform.position;
        BackHeadHolderInitianPosition = BackHeadHolder.transform.position;
        Show();
    }

    public void Show()
    {
        CMPStep4and5Manager.Instance.isAnimating = true;

        // Only x is pushed to -5 world units; y is kept and z is forced to 0, while the tweens in
        // ShowDelayer restore the original z.
        SkinToneHolder.transform.position = new Vector3(-5, SkinToneHolderInitialPosition.y, 0);
        BackHeadHolder.transform.position = new Vector3(-5, BackHeadHolderInitianPosition.y, 0);

        SkinToneHolderImage = SkinToneHolder.GetComponent<Image>();
        BackHeadHolderImage = BackHeadHolder.GetComponent<Image>();

        // Looks the child up by exact name, replacing any Text assigned in the Inspector; if no
        // child has that name, Find returns null and this line throws.
        SkinToneInfo = SkinToneHolder.transform.Find("SkinTone Info").gameObject.GetComponent<Text>();
        BackHeadInfo = BackHeadHolder.transform.Find("BackHead Info").gameObject.GetComponent<Text>();

        SkinToneInfo.color = new Color(1, 1, 1, 0);
        BackHeadInfo.color = new Color(1, 1, 1, 0);


        // Every direct child of the content needs an Image, or GetComponent returns null and
        // setting color throws.
        foreach (Transform child in SkinToneContent.transform)
        {
            child.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        foreach (Transform child in BackHeadContent.transform)
        {
            child.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        }

        StartCoroutine("ShowDelayer");

    }

    IEnumerator ShowDelayer()
    {
        SkinToneHolderImage.DOColor(new Color( 1 ,1 ,1 ,1), 0.5f);
        SkinToneHolder.transform.DOMove(new Vector3(SkinToneHolderInitialPosition.x, SkinToneHolderInitialPosition.y, SkinToneHolderInitialPosition.z), 0.5f);
        SkinToneInfo.DOColor(new Color(1, 1, 1, 1), 0.5f);

        foreach (Transform child in SkinToneContent.transform)
        {
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear);

        }

        // Staggers the panels: with 0.5 s tweens, the skin-tone ones end at 0.5 s and the
        // back-head ones at about 0.6 s.
        yield return new WaitForSeconds(0.1f);

        BackHeadHolderImage.DOColor(new Color(1, 1, 1, 1), 0.5f);
        BackHeadHolder.transform.DOMove(new Vector3(BackHeadHolderInitianPosition.x, BackHeadHolderInitianPosition.y, BackHeadHolderInitianPosition.z), 0.5f);
        // Only this tween clears isAnimating, at about 0.6 s, once the last batch of tweens
        // finishes.
        BackHeadInfo.DOColor(new Color(1, 1, 1, 1), 0.5f).OnComplete(ShowComplete);

        foreach (Transform child in BackHeadContent.transform)
        {
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear) ;
        }
    }


    void ShowComplete()
    {
        CMPStep4and5Manager.Instance.isAnimating = false;

    }

    public void Hide()
    {
        CMPStep4and5Manager.Instance.isAnimating = true;
        // Nothing on the hide path sets isAnimating back to false.
        StartCoroutine("HideDelayer");
    }

    IEnumerator HideDelayer()
    {
        SkinToneHolderImage.DOColor(new Color(1, 1, 1, 0), 0.5f);
        SkinToneHolder.transform.DOMove(new Vector3(-5, SkinToneHolderInitialPosition.y, SkinToneHolderInitialPosition.z), 0.5f);
        SkinToneInfo.DOColor(new Color(1, 1, 1, 0), 0.5f);

        foreach (Transform child in SkinToneContent.transform)
        {
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.5f).SetEase(Ease.Linear);

        }

        yield return new WaitForSeconds(0.1f);

        BackHeadHolderImage.DOColor(new Color(1, 1, 1, 0), 0.5f);
        // The step switch waits for this slide out, about 0.6 s after Hide starts.
        BackHeadHolder.transform.DOMove(new Vector3(-5, BackHeadHolderInitianPosition.y, BackHeadHolderInitianPosition.z), 0.5f).OnComplete(ShowStep5);
        BackHeadInfo.DOColor(new Color(1, 1, 1, 0), 0.5f);

        foreach (Transform child in BackHeadContent.transform)
        {
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.5f).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Called only from the hide slide's completion callback.
    /// </summary>
    void ShowStep5()
    {
        CMPStep4and5Manager.Instance.step4.SetActive(false);
        CMPStep4and5Manager.Instance.step5.SetActive(true);


        CMPInputTweetController.Instance.Show();
    }


}    
