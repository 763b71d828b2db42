/*
 * Caches the result of a delegate and recomputes it only when Time.time has moved past the last
 * compute time by more than accuracyDelay.
 */
using UnityEngine;

public struct CacheFloat
{
    private float time;
    private float value;
    private System.Func<float> formula;

    public CacheFloat(System.Func<float> _formula)
    {
        time = Time.time;
        // Until the first GetValue call in a later frame, both getters return this 0, because time
        // starts at the construction moment.
        value = 0;
        formula = _formula;
    }

    public float GetCacheValue()
    {
        return value;
    }

    // get value updated per current frame if accuracyDelay == 0
    public float GetValue(float accuracyDelay = 0)
    {
        if (Time.time - accuracyDelay > time)
        {
            value = this.formula();
            time = Time.time;
        }

        return value;
    }
}
