/*
 * Stores ads keyed by string id, plus per-placement ad lists and a court texture path, as a
 * ScriptableObject asset. AddNewAd does no checking of its own, so callers check an id with
 * IsIDUnique before adding, and use GetIndexOfAdID to find the slot that UpdateAd replaces.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AdsConfig:ScriptableObject
{
    public List<AdModel> adCollection;

    public string courtMainTex;

    public List<AdModel> courtSide;
    public List<AdModel> ringSide;
    public List<AdModel> middleStadium;
    public List<AdModel> TopStadium;

    /// <summary>
    /// Linear scan that returns true when no ad has this id, which includes an empty collection.
    /// </summary>
    public bool IsIDUnique(string id)
    {
        for(int i= 0; i < adCollection.Count; i++)
        {
            AdModel item = adCollection[i];
            if (item.id == id)
            {
                return false;
            }

        }

        return true;
    }

    public void AddNewAd(AdModel model)
    {
        adCollection.Add(model);
    }

    public void UpdateAd(int index,AdModel model)
    {
        adCollection[index] = model;
    }

    public int GetIndexOfAdID(string id)
    {

        for (int i = 0; i < adCollection.Count; i++)
        {
            if(adCollection[i].id == id)
            {
                return i;
            }
        }

        return -1;
    }

}

[System.Serializable]
public class AdModel
{
    public string id;
    public float duration;
    public AdDisplayType type;
    public List<string> spriteLocation;
}
