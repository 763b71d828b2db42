/*
 * Requests an arrow from TourManager when enabled and after each tour unlock, but only while its
 * TourSpot is active and it holds no arrow. The subscription to the static event lasts from Awake
 * to OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowSpawner : MonoBehaviour
{
    public TourSpot tourSpot;
    public ArrowPopup arrowPopup;

    private void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        print("WWW");
        if(tourSpot.isActive && arrowPopup == null)
        {  
            arrowPopup = TourManager.SpawnArrow(this);
        }
    }

    private void Awake()
    {
        TourManager.OnTourUnlocked += Initialize;
    }

    private void OnDestroy()
    {
        TourManager.OnTourUnlocked -= Initialize;
    }
}
