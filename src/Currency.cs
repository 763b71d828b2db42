/*
 * Holds a currency amount that is kept only in masked form and notifies OnValueChanged on every
 * change. Each write picks a new random mask and stores the value XORed with a key built from it,
 * and each read undoes the XOR. GetBaseAmount and GetMask expose the stored pair so that LoadRaw
 * can restore it.
 */
using UnityEngine;
using System;

[Serializable]
public class Currency
{
    Action                          onValueChanged;

    public event Action             OnValueChanged
    {
        add
        {
            onValueChanged += value;
        }
        remove
        {
            onValueChanged -= value;
        }
    }

    int                             max;
    int                             defaultAmount;

    int                             amount
    {
        get
        {
            // Addition binds tighter than ^, so the key is mask + 1975; a zero mask, which only
            // LoadRaw can set, means baseAmount holds the plain value.
            if (mask != 0)
            {
                return baseAmount ^ mask + 1975;
            }
            return baseAmount;
        }
        set
        {
            mask = UnityEngine.Random.Range(1000, 10000);
            baseAmount = value ^ mask + 1975;
            if (onValueChanged != null) onValueChanged();
        }
    }
    int                             baseAmount;
    int                             mask;

    public Currency(int _defaultAmount = 100, int _max = 100)
    {
        max = _max;
        defaultAmount = _defaultAmount;

        amount = defaultAmount;
    }

    public void LoadRaw( int _baseAmount, int _mask)
    {
        baseAmount = _baseAmount;
        mask = _mask;

        if (onValueChanged != null) onValueChanged();
    }

    public void Reset()
    {
        amount = defaultAmount;
    }

    public int GetDefaultAmount()
    {
        return defaultAmount;
    }

    public int GetBaseAmount()
    {
        return baseAmount;
    }

    public int GetMask()
    {
        return mask;
    }

    public int GetAmount()
    {
        return amount;
    }

    public bool Spend(int value)
    {
        if (amount >= value)
        {
            amount -= value;
            return true;
        }

        return false;
    }

    public void Earn(int value)
    {
        amount += value;
        // Only Earn clamps to max, and it fires OnValueChanged twice when the amount overshoots.
        if (amount > max) amount = max;
    }
}
