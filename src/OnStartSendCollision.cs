/*
 * Sends an empty CollisionInfo to the nearest EffectSettings found by searching ancestors'
 * subtrees, once at Start and again on every later enable.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour 
{
    private EffectSettings effectSettings;

    /// <summary>
    /// Climbs one parent per call until a parent's subtree yields EffectSettings, stopping at the
    /// root.
    /// </summary>
    void GetEffectSettingsComponent(Transform tr)
    {
        Transform parent = tr.parent;
        if (parent != null)
        {
            effectSettings = parent.GetComponentInChildren<EffectSettings>();
            if (effectSettings == null)
            {
                GetEffectSettingsComponent(parent.transform);
            }
        }
    }

    bool isInitialized;
	void Start () 
    {
        GetEffectSettingsComponent(transform);
        effectSettings.OnCollisionHandler(new CollisionInfo());
        isInitialized = true;
	}

    void OnEnable()
    {
        // OnEnable runs before the first Start, so the flag skips that call until the lookup has
        // run.
        if (isInitialized) effectSettings.OnCollisionHandler(new CollisionInfo());
    }
}
