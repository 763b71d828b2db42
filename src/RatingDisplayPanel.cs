/*
 * Fills a layout panel with rating bars made from RatingBarPrefab. Awake empties the panel and
 * adds one bar, and LoadPlayer empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingDisplayPanel : MonoBehaviour {

    public GameObject                           RatingBarPrefab;
    public GameObject                           layoutGroupPanel;

    void Awake() {
        ClearLayoutGroupPanel();
        CreateRatingBar( "ASD", 1f );
    }

    public void LoadPlayer(BasketPlayer player)
    {
        ClearLayoutGroupPanel();
    }

    void CreateRatingBar( string text, float value )
    {
        GameObject instance 				= GameObject.Instantiate( RatingBarPrefab  );
        // SetParent keeps the world position by default, so scale and local position are reset
        // after it.
        instance.transform.SetParent		( layoutGroupPanel.transform );
        instance.transform.localScale 		= Vector3.one;
        instance.transform.localPosition 	= Vector3.zero;

        RatingBarPanel panel = instance.GetComponent<RatingBarPanel>();
        panel.LoadRating( text, value );
    }

    void ClearLayoutGroupPanel()
    {
        // Destroy takes effect at the end of the frame, so cleared children still count until
        // then.
        for (int i = layoutGroupPanel.transform.childCount - 1; i >= 0; --i) Destroy(layoutGroupPanel.transform.GetChild(i).gameObject);
    }

}
