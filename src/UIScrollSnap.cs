using System;
using UnityEngine;

/// <summary>
/// Paginated snap scroll over the active children of ScreensContainer, one page per child, in
/// sibling order. Pages count from 0 (HorizontalScrollSnap's setScreen counts from 1).
/// </summary>
public class UIScrollSnap : MonoBehaviour
{
    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;
    [Tooltip("which screen or page to start on, counting from 0")]
    public int StartingScreen;

    public Action OnLerpDoneAction { get; set; }
    public Action OnDragAction { get; set; }
    public Action OnDragEndAction { get; set; }

    private int screens;
    private int currentScreen = -1;
    private bool initialized;
    private Vector3 origin;
    private bool lerp;
    private Vector3 lerpTarget;

    void Start()
    {
        if (!initialized) setScreen(getScreenIndex());
    }

    /// <summary>
    /// Recounts the active pages; call it after pages are shown, hidden or reordered.
    /// </summary>
    public void Init()
    {
        if (!initialized)
        {
            // Page 0 sits where the container stands the first time.
            origin = ScreensContainer.localPosition;
            initialized = true;
        }
        screens = 0;
        foreach (Transform page in ScreensContainer)
        {
            if (page.gameObject.activeSelf) screens++;
        }
        lerp = false;
    }

    /// <summary>
    /// Jumps to the page at once, without the lerp-done callback.
    /// </summary>
    public void setScreen(int index)
    {
        if (!initialized) Init();
        currentScreen = Mathf.Clamp(index, 0, Mathf.Max(screens - 1, 0));
        lerp = false;
        ScreensContainer.localPosition = PagePosition(currentScreen);
    }

    public int getScreenIndex()
    {
        // Before the first setScreen the starting page counts as current.
        return currentScreen < 0 ? StartingScreen : currentScreen;
    }

    /// <summary>
    /// Button targets: slide one page on, then report the settled page through OnLerpDoneAction.
    /// </summary>
    public void NextScreen()
    {
        LerpTo(getScreenIndex() + 1);
    }

    public void PreviousScreen()
    {
        LerpTo(getScreenIndex() - 1);
    }

    void LerpTo(int index)
    {
        if (OnDragAction != null) OnDragAction();
        currentScreen = Mathf.Clamp(index, 0, Mathf.Max(screens - 1, 0));
        lerpTarget = PagePosition(currentScreen);
        lerp = true;
        if (OnDragEndAction != null) OnDragEndAction();
    }

    void Update()
    {
        if (lerp)
        {
            // Moves a fixed fraction of the remaining gap each frame and stops within 0.1 units.
            ScreensContainer.localPosition = Vector3.Lerp(ScreensContainer.localPosition, lerpTarget, 10 * Time.deltaTime);
            if (Vector3.Distance(ScreensContainer.localPosition, lerpTarget) < 0.1f)
            {
                ScreensContainer.localPosition = lerpTarget;
                lerp = false;
                if (OnLerpDoneAction != null) OnLerpDoneAction();
            }
        }
    }

    /// <summary>
    /// Pages are as wide as the container's first page, so page i shows when the container is
    /// moved i widths to the left.
    /// </summary>
    Vector3 PagePosition(int index)
    {
        float width = 0f;
        if (ScreensContainer.childCount > 0)
        {
            RectTransform page = ScreensContainer.GetChild(0) as RectTransform;
            if (page != null) width = page.rect.width;
        }
        return origin - new Vector3(width * index, 0f, 0f);
    }
}
