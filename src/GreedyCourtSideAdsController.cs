/*
 * Fills a court-side slot with a native ad texture unless the player has removed ads. With
 * adObject set, the texture goes on its RawImage. Otherwise it becomes a sprite on this object's
 * Image, and the scroller and toHideIfAds are switched off.
 */
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

public class GreedyCourtSideAdsController : MonoBehaviour
{
    public string unityID;
    public GameObject adObject;
    public GameObject toHideIfAds;
    public AdsScroller adsScroller;

    // Use this for initialization
    void Start ()
    {
        bool noAds = false;
        // Only a stored value of 1 disables ads; a missing key or any other value leaves them on.
        if (PlayerPrefs.HasKey("removeAds") && PlayerPrefs.GetInt("removeAds", 0) == 1)
        {
            noAds = true;
        }

        if (noAds)
            return;
        

        GreedyGameAgent.Instance.getNativeUnitTexture(unityID, brandedTexture =>
        {
            // A Unity object converts to false when null or destroyed, so a failed fetch changes
            // nothing.
            if (brandedTexture)
            {
                if (adObject != null)
                {
                    adObject.SetActive(true);
                    adObject.GetComponent<RawImage>().texture = brandedTexture;
                    adObject.GetComponent<RawImage>().rectTransform.sizeDelta = new Vector2(2.4f, 1.7f);

                }
                else
                {
                    Rect rect = new Rect(0, 0, brandedTexture.width, brandedTexture.height);
                    // The pivot is at the centre with 100 pixels per unit, so a 240 by 170 texture
                    // spans 2.4 by 1.7 units.
                    GetComponent<Image>().sprite = Sprite.Create(brandedTexture, rect, new Vector2(0.5f, 0.5f), 100);
                    if (adsScroller != null)
                    {
                        adsScroller.enabled = false;
                    }

                    if(toHideIfAds!=null)
                    {
                        toHideIfAds.SetActive(false);
                    }
                }
                
            }
        });
    }


}
