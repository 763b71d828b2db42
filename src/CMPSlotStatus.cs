/*
 * Holds a save slot's status, selected team name and slot number.
 */
using UnityEngine;

public class CMPSlotStatus : MonoBehaviour
{

    public static CMPSlotStatus Instance
    {
        get { return instance; }
    }
    private static CMPSlotStatus instance = null;

    public SlotStatus slotStatus;
    public string TeamSelected;
    public int SlotNumber;
}
