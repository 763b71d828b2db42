/*
 * Singleton that owns the ads alert AdmobManager connects to.
 */
using UnityEngine;

public class AlertManager : Singleton<AlertManager>
{
    public AdsAlert adsAlert = new AdsAlert();

    private void Awake()
    {
        if (!PersistentMode())
            return;
    }
}
