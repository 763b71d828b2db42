/*
 * A list entry's title, info text, image and attached item; a click passes the entry itself to
 * whatever onClick callback is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollableContentInfo : MonoBehaviour {

    public string id;
    public Text title;
    public Text info;
    public Image image;

    public System.Action<ScrollableContentInfo> onClick;
    public Item item;

    public void Clear() {
        onClick = null;
        item = null;
        image.sprite = null;
    }

    public void OnClick() {
        if (onClick != null) {
            onClick(this);
        }
    }
}
