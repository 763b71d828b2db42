/*
 * Shop item definitions whose images, prefabs and textures load from Resources paths on demand.
 * Each Item subclass overrides IsValid. Asset-backed items pass only when their required asset
 * loads, and SpecialItem passes when it grants coins, gems or unlock codes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemCategory
{
    public string name;
    public string description;
    public RuntimeAsset image;
}

[System.Serializable]
public class BallSurfaceItem:Item
{
    //Load these prefabs in runtime then this time save in "asset" variable
    public RuntimeAsset prefab;

    public RuntimeAsset explosionParticle;
    public RuntimeAsset ringParticle;
    public RuntimeAsset boardParticle;

    /// <summary>
    /// Reading asset runs Resources.Load when nothing is cached, so this check can load the prefab.
    /// </summary>
    public override bool IsValid()
    {
        return prefab.asset!=null;
    }
}

[System.Serializable]
public class CourtFloorItem:Item
{
    public RuntimeAsset mainTexture;

    public override bool IsValid()
    {
        return mainTexture.asset!=null;
    }
}

[System.Serializable]
public class ShoeItem:Item
{
    public RuntimeAsset mainTexture;

    public override bool IsValid()
    {
       return mainTexture.asset!=null;
    }
}

[System.Serializable]
public class CapeItem:Item
{
    public RuntimeAsset prefab;
    public Vector3 rotatedOffset;

    public override bool IsValid()
    {
        return prefab.asset != null;
    }
}

[System.Serializable]
public class SpecialItem:Item
{
    public int coins;
    public int gems;
    public List<UnlockCode> unlockCodes = new List<UnlockCode>();

    public override bool IsValid()
    {
        // Zero or negative amounts with no unlock codes make the item invalid.
        if (coins > 0 || gems > 0 || unlockCodes.Count>0)
        {
            return true;
        }
        return false;
    }
}

[System.Serializable]
public class Item
{
    public int id;
	public string code;
    public RuntimeAsset image;
    public string name;
    public string description;
    public PaymentType paymentType;
    public float price;
    public ItemType type;

    public bool isEnabled = true; //NOTE: Enable or disable this items

    [System.NonSerialized]
    public bool isEditorExpand;
    [System.NonSerialized]
    public bool isUnlocked;

    public virtual bool IsValid()
    {
        return false;
    }
}

/// <summary>
/// Lazily loads one object from locationPath and keeps it in cachedAsset, which is not serialized
/// and so starts empty. Because this is a struct, the cache persists only when it is reached
/// through the field itself, not through a copy.
/// </summary>
[System.Serializable]
public struct RuntimeAsset
{
    [System.NonSerialized]
    public Object cachedAsset;
    public string locationPath;

    public Object asset
    {
        get
        {
            // A failed load leaves the cache null, so the next read tries again.
            if (cachedAsset == null && !string.IsNullOrEmpty(locationPath))
            {
                cachedAsset = Resources.Load(locationPath);
            }
            return cachedAsset;
        }
        set
        {
            cachedAsset = value;
        }
    }

    public Sprite LoadAsSprite()
    {
        // If the cache already holds a non-Sprite object, for example from an untyped load through
        // asset, nothing reloads and this returns null.
        if (cachedAsset == null && !string.IsNullOrEmpty(locationPath))
        {
            cachedAsset = Resources.Load<Sprite>(locationPath);
        }
        return cachedAsset as Sprite;
    }

    public void ClearCache()
    {
        cachedAsset = null;
    }
}
