/*
 * Takes the two momentum sliders that MomentumBarManager finds in its Awake and stores each bar's
 * shown and hidden positions. It then sets each slider to that side's current momentum. It reads
 * those statics in Start, so MomentumBarManager's Awake must already have run, which Unity does
 * for objects in the same scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MomentumBarHolder : MonoBehaviour
{
    private static MomentumBarHolder instance;
    private Slider playerMomentumBar;
    private Slider enemyMomentumBar;
    private RectTransform playerMomentumBarRect;
    private RectTransform enemyMomentumBarRect;
    private Vector2 pMomentumBarShownPos;
    private Vector2 eMomentumBarShownPos;
    private Vector2 pMomentumBarHiddenPos;
    private Vector2 eMomentumBarHiddenPos;
    private float barSpeed = 1f;
    private Ease barEaseShow = Ease.OutBack;
    private Ease barEaseHide = Ease.InBack;
    private void Awake()
    {
        MomentumBarHolder.instance = this;
    }
    private void Start()
    {
        this.playerMomentumBar = MomentumBarManager.momentumPlayerBar;
        this.enemyMomentumBar = MomentumBarManager.momentumEnemyBar;
        this.playerMomentumBarRect = this.playerMomentumBar.GetComponent<RectTransform>();
        this.enemyMomentumBarRect = this.enemyMomentumBar.GetComponent<RectTransform>();
        this.pMomentumBarShownPos = this.playerMomentumBarRect.anchoredPosition;
        this.eMomentumBarShownPos = this.enemyMomentumBarRect.anchoredPosition;
        // The hidden positions keep the shown y and use a fixed x of -50 for the player bar and 50
        // for the enemy bar, so moving between shown and hidden is a horizontal slide only.
        this.pMomentumBarHiddenPos = new Vector2(-50f, this.playerMomentumBarRect.anchoredPosition.y);
        this.eMomentumBarHiddenPos = new Vector2(50f, this.enemyMomentumBarRect.anchoredPosition.y);
        // Reading MomentumPlayerSide clamps the stored value to the 60 cap first, so a slider
        // never starts above 60.
        this.playerMomentumBar.value = (float)MomentumBarManager.MomentumPlayerSide;
        this.enemyMomentumBar.value = (float)MomentumBarManager.MomentumEnemySide;
    }
}
