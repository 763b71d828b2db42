/*
 * Slides two shop panels between set hidden offsets and their layout positions with DOTween, and
 * Start records the layout positions as show targets. Show snaps both panels to hidden and tweens
 * them in. Hide tweens them out and deactivates the holder when the left panel's tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class ShopPopUpController : MonoBehaviour {


    public Transform holder;
    public Transform leftPanel;
    public Transform rightPanel;

    public float tweenSpeed;

    /// <summary>
    /// Stored as a Vector2, so a panel's local z becomes 0 whenever it is moved to a stored
    /// position.
    /// </summary>
    Vector2 showPositionLeftPanel;
    public Vector2 hidePositionLeftPanel;

    Vector2 showPositionRightPanel;
    public Vector2 hidePositionRightPanel;


    // Use this for initialization
    void Start () {

        showPositionLeftPanel = leftPanel.localPosition;
        showPositionRightPanel = rightPanel.localPosition;
    }

    public void Show() {
        // A hide still under way is stopped, so its completion does not hide the reopened shop.
        leftPanel.DOKill();
        rightPanel.DOKill();
        holder.gameObject.SetActive(true);

        leftPanel.localPosition = hidePositionLeftPanel;
        rightPanel.localPosition = hidePositionRightPanel;

        leftPanel.DOLocalMove(showPositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(showPositionRightPanel, tweenSpeed);
    }

    public void Hide() {
        // Both tweens use tweenSpeed as their duration, so they finish together.
        leftPanel.DOLocalMove(hidePositionLeftPanel, tweenSpeed).OnComplete(OnCompleteHide);
        rightPanel.DOLocalMove(hidePositionRightPanel, tweenSpeed);
    }

    public void OnCompleteHide() {
        holder.gameObject.SetActive(false);
    }
}
