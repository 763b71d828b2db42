using UnityEngine;

/// <summary>
/// Holds a zone id and its type.
/// </summary>
public class ADCVideoZone
{
    public ADCVideoZoneType zoneType;

    /// <summary>
    /// string representation of zoneId generated at Monetization Portal
    /// </summary>
    public string zoneId = string.Empty;

    /// <summary>
    /// Construct the structure of video definition
    /// </summary>
    public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
    {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}
