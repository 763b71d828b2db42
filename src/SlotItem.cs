/*
 * Serializable records that JsonUtility writes and reads as the owned-slot list in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SlotItem
{
    public int slotNumber;
    public bool isEquipped;
    public bool isBought;
}

[System.Serializable]
public class SlotItemCollection
{
    /// <summary>
    /// Initialized so that a fresh collection has Count 0.
    /// </summary>
    public List<SlotItem> slotItems = new List<SlotItem>();
}
