/*
 * Keeps a list of unlocked string ids, saved and restored as one comma-separated string. Unlock
 * adds an id only if no equal string is already present.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class UnlockableString
{
    public List<string>    unlocks;

    public UnlockableString()
    {
        this.unlocks     = new List<string>();
    }

    public string ConvertToString()
    {
        // Ids must be non-null for ToString and free of commas, or a reload splits them into
        // several ids.
        string result = string.Empty;
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            result += unlocks[i].ToString();

            if (i < l - 1) result += ",";
        }
        return result;
    }

    public void ConvertFromString(string data)
    {
        // Null leaves the list unchanged. Other input replaces it and drops empty entries, so
        // "a,,b" loads as a and b.
        if (data == null) return;

        unlocks.Clear();
        string[] strData = data.Split(new char[] { ',' });

        for (int i = 0, l = strData.Length; i < l; i++)
        {
            if (!String.IsNullOrEmpty(strData[i]))
                unlocks.Add(strData[i]);
        }

    }

    public bool IsUnlocked(string id)
    {
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            if (unlocks[i] == id) return true;
        }
        return false;
    }

    public void Unlock(string id)
    {
        bool hasValue = false;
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
