/*
 * Keeps a list of unlocked integer ids that round-trips through a comma-separated string. Unlock
 * adds an id only if it is absent, and IsUnlocked scans the list linearly.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class Unlockable
{
    public List<int>    unlocks;

    public Unlockable()
    {
        this.unlocks     = new List<int>();
    }

    public string ConvertToString()
    {
        // An empty list gives an empty string, and [3, 5] gives "3,5".
        string result = string.Empty;
        for (int i = 0, l = unlocks.Count; i < l;i++)
        {
            result  += unlocks[i];

            if( i < l-1 ) result += ",";
        }
        return result;
    }

    public void ConvertFromString(string data)
    {
        // Null leaves the current list unchanged; any other input replaces it.
        if (data == null) return;

        unlocks.Clear();
        string[] strData = data.Split(new char[] { ',' });

        for (int i = 0, l = strData.Length; i < l;i++)
        {
            int number;
            // Entries that fail to parse are dropped, so "3,,x,5" loads as [3, 5]. Repeated
            // numbers are kept here, unlike in Unlock.
            if (int.TryParse(strData[i], out number))
            {
                unlocks.Add(number);
            }
        }

    }

    public bool IsUnlocked( int id )
    {
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            if (unlocks[i] == id) return true;
        }
        return false;
    }

    public void Unlock( int id )
    {
        bool hasValue = false ;
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            if (unlocks[i] == id)
            {
                hasValue = true;
                break;
            }
        }

        if (!hasValue)
        {
            unlocks.Add(id);
        }
    }
}
