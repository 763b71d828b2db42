/*
 * Slides a button panel between its start height and closePosition with DOTween and swaps the
 * toggle's sprite to match. A separate handler opens the store page for rating.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiscButtonController : MonoBehaviour
{
    public Transform holder;
    public float showSpeed;
    private float showPosition;
    public float closePosition;
    public bool isToggled;
    public Image moreBtn;
    public Sprite buttonUp, buttonDown;

    void Start ()
    {
        // The start position is taken as the shown position, so the holder must be laid out open
        // in the scene.
        showPosition = holder.localPosition.y;

        if(isToggled)
        {
            holder.localPosition = new Vector2(holder.localPosition.x, showPosition);
            moreBtn.sprite = buttonDown;
        }
        else
        {
            holder.localPosition = new Vector2(holder.localPosition.x, closePosition);
            moreBtn.sprite = buttonUp;
        }
	}

    public void Toggle()
    {
        if (isToggled)
        {
            // The state flips at once, without waiting for the tween, so a quick second click
            // starts a move back toward the other position.
            holder.DOLocalMoveY(closePosition, showSpeed);
            isToggled = false;
            moreBtn.sprite = buttonUp;
        }
        else
        {
            holder.DOLocalMoveY(showPosition, showSpeed);
            isToggled = true;
            moreBtn.sprite = buttonDown;
        }
    }

    public void RateGameButtonOnClick()
    {
        // The game is marked as rated before the store page opens.
        SaveCore.PlayerSaveData.HadRatedGame = 1;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.renrivik.phslam");
    }
}
