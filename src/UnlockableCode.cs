/*
 * Keeps a list of unlocked UnlockCode values, saved as a comma-separated string of their names.
 * Unlock adds a value only if it is absent, and IsUnlocked scans the list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class UnlockableCode 
{
    public List<UnlockCode>    unlocks;

    public UnlockableCode()
    {
        this.unlocks     = new List<UnlockCode>();
    }

    public string ConvertToString()
    {
        string result = string.Empty;
        for (int i = 0, l = unlocks.Count; i < l;i++)
        {
            // Enum ToString writes the member name, or the number for a value that has no named
            // member.
            result  += unlocks[i].ToString();

            if( i < l-1 ) result += ",";
        }
        return result;
    }

    public void ConvertFromString(string data)
    {
        // Null leaves the list unchanged, and an empty string clears it.
        if (data == null) return;

        unlocks.Clear();

        string[] strData = data.Split(new char[] { ',' });
        for (int i = 0, l = strData.Length; i < l; i++)
        {
            if (String.IsNullOrEmpty(strData[i]) ) continue;

            // Empty entries are skipped, but Enum.Parse throws on a non-empty entry that names no
            // member, which leaves the list only partly reloaded.
            unlocks.Add((UnlockCode)Enum.Parse(typeof(UnlockCode), strData[i]));
        }

    }

    public bool IsUnlocked( UnlockCode id )
    {
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            if (unlocks[i] == id) return true;
        }
        return false;
    }

    public void Unlock( UnlockCode id )
    {
        bool hasValue = false ;
        for (int i = 0, l = unlocks.Count; i < l; i++)
        {
            if ( unlocks[i] == id )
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
