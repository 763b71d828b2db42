/*
 * Slides two panels in from set hidden offsets when the popup opens and back out when it closes,
 * using DOTween local moves. Start records each panel's layout position as its show target, so
 * Show depends on Start having run first.
 */
using UnityEngine;
using DG.Tweening;

public class CreateMyPlayerPopupController : MonoBehaviour {

    public Transform holder;
    public Transform leftPanel;
    public Transform rightPanel;

    public float tweenSpeed;

    /// <summary>
    /// Stored as a Vector2, so a panel's local z becomes 0 whenever it is moved to this or the
    /// hidden position.
    /// </summary>
    Vector2 showPositionLeftPanel;
    public Vector2 hidePositionLeftPanel;

    Vector2 showPositionRightPanel;
    public Vector2 hidePositionRightPanel;


    // Use this for initialization
    void Start() {

        showPositionLeftPanel = leftPanel.localPosition;
        showPositionRightPanel = rightPanel.localPosition;
    }

    public void Show() {
        holder.gameObject.SetActive(true);

        leftPanel.localPosition = hidePositionLeftPanel;
        rightPanel.localPosition = hidePositionRightPanel;

        leftPanel.DOLocalMove(showPositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(showPositionRightPanel, tweenSpeed);
    }

    public void Hide() {
        // Only the left tween's completion deactivates the holder; both tweens use tweenSpeed as
        // their duration, so they end together.
        leftPanel.DOLocalMove(hidePositionLeftPanel, tweenSpeed).OnComplete(OnCompleteHide);
        rightPanel.DOLocalMove(hidePositionRightPanel, tweenSpeed);
    }

    public void OnCompleteHide() {
        holder.gameObject.SetActive(false);
    }

    public void WatchVideoTutorialButtonOnClick() {
        Application.OpenURL("http://www.gamestudio.example/videos.html");
    }
}
