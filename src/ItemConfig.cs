/*
 * Shop catalogue asset, loaded lazily from Resources at "Items/Items" and held in a static field
 * until ClearCache unloads it. It keeps one category description and one item list per kind, and
 * finds items by numeric id. It also maps teams to their court item and marks which items are
 * owned from a list of unlocked ids.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemConfig : ScriptableObject
{
    /// <summary>
    /// Public, so assigning it directly bypasses the lazy load; ClearCache nulls it so the next
    /// instance read loads again.
    /// </summary>
    public static ItemConfig _instance;
    public static ItemConfig instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<ItemConfig>("Items/Items");
            }
            return _instance;
        }
    }

    public static void ClearCache()
    {
        Resources.UnloadAsset(_instance);
        _instance = null;
    }

    public string title;
    public string description;
    public ItemCategory coinCategory;
    public List<SpecialItem> coins;
    public ItemCategory gemCategory;
    public List<SpecialItem> gems;
    public ItemCategory ballCategory;
    public List<BallSurfaceItem> balls;
    public ItemCategory courtCategory;
    public List<CourtFloorItem> courts;
    public ItemCategory shoeCategory;
    public List<ShoeItem> shoes;
    public ItemCategory capeCategory;
    public List<CapeItem> capes;

    public CourtFloorItem GetTeamCourt(Teams team)
    {
        // Teams not listed keep id 0 and get whichever court has id 0, or null if none does;
        // Ginebra, for example, maps to id 10.
        int id = 0;
        if (team == Teams.Alaska) { id = 9; }
        if (team == Teams.BarakoBull) { id = 8; }
        if (team == Teams.Blackwater) { id = 7; }
        if (team == Teams.Ginebra) { id = 10; }
        if (team == Teams.GlobalPort) { id = 13; }
        if (team == Teams.Kia) { id = 12; }
        if (team == Teams.Meralco) { id = 11; }
        if (team == Teams.NLEX) { id = 2; }
        if (team == Teams.Purefoods) { id = 1; }
        if (team == Teams.RainOrShine) { id = 14; }
        if (team == Teams.SanMiguel) { id = 3; }
        if (team == Teams.TalkNText) { id = 6; }
        return GetCourtFloorItem(id);
    }

    public BallSurfaceItem GetBallSurfaceItem(int id)
    {
        // Like the other getters, this returns the first item with a matching id, or null when
        // none matches.
        for(int i=0,amax=balls.Count;i<amax;i++)
        {
            if(balls[i].id==id)
            {
                return balls[i];
            }
        }

        return null;
    }

    public CourtFloorItem GetCourtFloorItem(int id)
    {
        for(int i=0,amax=courts.Count;i<amax;i++)
        {
            if(courts[i].id==id)
            {
                return courts[i];
            }
        }

        return null;
    }

    public ShoeItem GetShoeItem(int id)
    {
        for(int i=0,amax=shoes.Count;i<amax;i++)
        {
            if(shoes[i].id==id)
            {
                return shoes[i];
            }
        }

        return null;
    }

    public CapeItem GetCapeItem(int id)
    {
        for (int i = 0, amax = capes.Count; i < amax; i++)
        {
            if (capes[i].id == id)
            {
                return capes[i];
            }
        }

        return null;
    }

    public SpecialItem GetCoinItem(int id)
    {
        for(int i=0,amax=coins.Count;i<amax;i++)
        {
            if(coins[i].id==id)
            {
                return coins[i];
            }
        }
        
        return null;
    }

    public SpecialItem GetGemItem(int id)
    {
        for(int i=0,amax=gems.Count;i<amax;i++)
        {
            if(gems[i].id==id)
            {
                return gems[i];
            }
        }
        
        return null;
    }

    public List<Item> GenericItemList<T>(List<T> list)
    {
        List<Item> result = new List<Item>();
        if (list != null)
        {
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                // An element that is not an Item becomes null in the result, since as gives null
                // instead of throwing.
                result.Add(list[i] as Item);
            }
        }
        return result;
    }

    /// <summary>
    /// Only ever sets isUnlocked to true and never clears it. Free items (PaymentType.None) are
    /// unlocked whatever the unlock list holds.
    /// </summary>
    public void UpdateUnlockedItems(List<Item> items, List<int> unlocks)
    {
        for (int i = 0, imax = items.Count; i < imax; i++)
        {
            if (items[i].paymentType == PaymentType.None)
            {
                items[i].isUnlocked = true;
                continue;
            }

            // Every unlock id is checked for each paid item, and a match on id alone unlocks it,
            // whatever the item's kind.
            for (int a = 0, amax = unlocks.Count; a < amax; a++)
            {
                if (unlocks[a] == items[i].id)
                {
                    items[i].isUnlocked = true;
                }
            }
        }
    }
}
