/*
 * Tracks tour unlocks in UserModel.instance.unlockedTours, keyed by TourArea names, and decides
 * where arrows appear. An arrow spawns only when every required area is unlocked, its own area is
 * not, and the user has bought nothing. Unlocking a spot runs its onComplete, records the area and
 * raises OnTourUnlocked, so every spawner checks again.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct TourSpot
{
    public bool isActive;
    public TourArea area;
    public TourArea[] requiredAreas;

    public System.Action onComplete;
    public Vector3 arrowOffset;
    public float arrowRotation;

    public bool CanSpawn(UnlockableString unlockedTours)
    {
            // An empty requiredAreas array lets the spot spawn, while a null array throws here.
            for (int i = 0, n = requiredAreas.Length; i < n; i++)
        {
        if (!unlockedTours.IsUnlocked(requiredAreas[i].ToString()))
            {
                return false;
            }
        }
        return true;
    }

    public string Unlock()
    {
        if (onComplete != null) onComplete();
        return area.ToString();
    }
}

public class TourManager : MonoBehaviour
{
    public static event System.Action OnTourUnlocked { add { onTourUnlocked += value; } remove { onTourUnlocked -= value; } }
    static System.Action onTourUnlocked;

    public static void UnlockTour(TourSpot tourSpot)
    {
        tourSpot.Unlock();
        UnlockTour(tourSpot.area);

        if (onTourUnlocked != null) onTourUnlocked();
    }

    public static void UnlockTour(TourArea area)
    {
        UserModel.instance.unlockedTours.Unlock(area.ToString());
    }

    public static bool IsTourUnlocked(TourArea area)
    {
        return UserModel.instance.unlockedTours.IsUnlocked(area.ToString());
    }

    public static void AddArrowSpawner(Button button ,TourSpot tourSpot)
    {
        // TourSpot is a struct, so isActive is set on this copy, which the new spawner stores. The
        // caller's value is unchanged.
        tourSpot.isActive = true;
        ArrowSpawner arrowSpawner = button.gameObject.AddComponent<ArrowSpawner>();
        arrowSpawner.tourSpot = tourSpot;
    }

    public static ArrowPopup SpawnArrow(ArrowSpawner spawner)
    {
        if (CanSpawn(spawner.tourSpot)
            && !IsTourUnlocked(spawner.tourSpot.area))
        {
            return ModalPanel.Instance().SpawnArrow(spawner);
        }

        return null;
    }

    public static bool CanSpawn(TourSpot tourSpot)
    {
        bool canSpawn = tourSpot.CanSpawn(UserModel.instance.unlockedTours);
        if (canSpawn)
            return !UserModel.instance.HasPurchasedAnyItem();
        return canSpawn;
    }
}
