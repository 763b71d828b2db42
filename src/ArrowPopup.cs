/*
 * Places a pointer arrow on a tour target button. When that button is clicked, it unlocks the tour
 * and asks ModalPanel to destroy the arrow. Load must run first, because it caches the target's
 * Button and RectTransform and registers the click listener that OnClick and OnDisable later
 * remove.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowPopup : MonoBehaviour
{
    RectTransform rect;
    RectTransform targetRect;
    Button targetButton;

    public ArrowSpawner arrowSpawner;

    public void Load(ArrowSpawner _arrowSpawner)
    {
        arrowSpawner = _arrowSpawner;
        rect = GetComponent<RectTransform>();
        targetButton = _arrowSpawner.GetComponent<Button>();
        targetRect = _arrowSpawner.GetComponent<RectTransform>();

        targetButton.onClick.AddListener(OnClick);

        // Offset and rotation come from the spawner's TourSpot, and the position is measured from
        // the arrow's anchors.
        rect.anchoredPosition3D = Vector3.zero + _arrowSpawner.tourSpot.arrowOffset;
        rect.localScale = Vector3.one;
        rect.eulerAngles = Vector3.forward * _arrowSpawner.tourSpot.arrowRotation;
    }

    public void OnClick()
    {
        // Unlocking raises TourManager.OnTourUnlocked, so every spawner checks again whether its
        // own arrow may now appear.
        TourManager.UnlockTour(arrowSpawner.tourSpot);
        if (targetButton != null) targetButton.onClick.RemoveListener(OnClick);
        Remove();
    }

    private void OnDisable()
    {
        // Disabling also removes the arrow, so hiding the target clears its arrow and its listener.
        if (targetButton != null) targetButton.onClick.RemoveListener(OnClick);
        Remove();
    }

    void Remove()
    {
        if(ModalPanel.Instance() != null)
        ModalPanel.Instance().DestroyArrow(this);
    }
}
