/*
 * Manages a hoop's effects and animations. It records the basket's starting position and plays
 * named clips on the attached Animation component after a shot, a dunk or a miss. It also drives
 * three effects (debris, ring lightning and board lightning), each backed by either a
 * ParticleSystem or a legacy ParticleEmitter. The Replace methods swap an effect's prefab at
 * runtime and look up both component kinds in the new instance, so EnableLightning and PlayDebris
 * keep working with whichever kind the prefab carries.
 */
using UnityEngine;

public class BasketController : MonoBehaviour
{
    public Transform basketTransform;
    public Transform boardEdgeTransform;
    [HideInInspector]
    public Vector3 fixedBasketPosition;

    public ParticleSystem debris;
    public ParticleSystem ringLightning;
    public ParticleSystem boardLightning;

    ParticleEmitter debrisLegacy;
    ParticleEmitter ringLightningLegacy;
    ParticleEmitter boardLightningLegacy;

    void Awake()
    {
        // Captured once in Awake, so later movement of the basket does not change it.
        fixedBasketPosition = basketTransform.position;
    }

    public void ReplaceExplosionParticle(Object prefab)
    {
        GameObject particle = (GameObject)Instantiate(prefab);
        // The modern system is preferred. When debris is unset or destroyed (Unity's overloaded
        // null test), the legacy emitter's object is the one replaced.
        Component current = debris != null ? (Component)debris : debrisLegacy;
        // The new instance takes over the old object's parent, scale, position and rotation before
        // the old object is destroyed.
        CopyTransform(particle.transform, current.transform);
        Destroy(current.gameObject);
        debris = particle.GetComponentInChildren<ParticleSystem>();
        // Either lookup may return null, and every later use checks both fields, so a prefab may
        // carry either kind of component.
        debrisLegacy = particle.GetComponentInChildren<ParticleEmitter>();

        if (debrisLegacy != null)
        {
            // A legacy emitter starts switched off, so new debris appears only when PlayDebris
            // calls Emit.
            debrisLegacy.emit = false;
        }
    }

    public void ReplaceRingParticle(Object prefab)
    {
        GameObject particle = (GameObject)Instantiate(prefab);
        // Same swap as ReplaceExplosionParticle, applied to the ring effect.
        Component current = ringLightning != null ? (Component)ringLightning : ringLightningLegacy;
        CopyTransform(particle.transform, current.transform);
        Destroy(current.gameObject);
        ringLightning = particle.GetComponentInChildren<ParticleSystem>();
        ringLightningLegacy = particle.GetComponentInChildren<ParticleEmitter>();

        if (ringLightningLegacy != null)
        {
            // The legacy ring emitter stays off until EnableLightning(true). A modern
            // ParticleSystem in the prefab is not stopped here.
            ringLightningLegacy.emit = false;
        }
    }

    public void ReplaceBoardParticle(Object prefab)
    {
        GameObject particle = (GameObject)Instantiate(prefab);
        // Same swap, applied to the board effect.
        Component current = boardLightning != null ? (Component)boardLightning : boardLightningLegacy;
        CopyTransform(particle.transform, current.transform);
        Destroy(current.gameObject);
        boardLightning = particle.GetComponentInChildren<ParticleSystem>();
        boardLightningLegacy = particle.GetComponentInChildren<ParticleEmitter>();

        if (boardLightningLegacy != null)
        {
            boardLightningLegacy.emit = false;
        }
    }

    void CopyTransform(Transform target, Transform source)
    {
        // The parent is set first, so the local scale and position copied next are measured in the
        // same parent space as the source's. Rotation is copied in world space.
        target.parent = source.parent;
        target.localScale = source.localScale;
        target.localPosition = source.localPosition;
        target.rotation = source.rotation;
    }

    public void Animate(string animationName)
    {
        // Needs an Animation component on this GameObject that holds a clip of the given name.
        GetComponent<Animation>().Play(animationName);
    }

    public void Dunked()
    {
        Animate("shake2");
    }

    public void Shoot()
    {
        // Random.value lies in [0,1], and the thresholds give about 30% simple3, 30% simple4 and
        // 40% simple5. For example, 0.45 fails the first test and plays simple4.
        float random = Random.value;

        if (random <= 0.3f)
        {
            Animate("simple3");
        }
        else if (random <= 0.6f)
        {
            Animate("simple4");
        }
        else
        {
            Animate("simple5");
        }
    }

    public void Missed()
    {
        Animate("simple2");
    }

    public void EnableLightning(bool val)
    {
        // Both the modern and the legacy component of each lightning effect are toggled, because a
        // prefab may carry only one of them. Debris is not affected.
        if (val)
        {
            if (ringLightning != null)
            {
                ringLightning.Play();
            }

            if (boardLightning != null)
            {
                boardLightning.Play();
            }

            if (ringLightningLegacy != null)
            {
                ringLightningLegacy.emit = true;
            }

            if (boardLightningLegacy != null)
            {
                boardLightningLegacy.emit = true;
            }
        }
        else
        {
            if (ringLightning != null)
            {
                ringLightning.Stop();
            }

            if (boardLightning != null)
            {
                boardLightning.Stop();
            }

            if (ringLightningLegacy != null)
            {
                ringLightningLegacy.emit = false;
            }

            if (boardLightningLegacy != null)
            {
                boardLightningLegacy.emit = false;
            }
        }
    }

    public void PlayDebris()
    {
        // Modern debris restarts through Play. The legacy emitter gets one burst from Emit and its
        // emit flag stays off.
        if (debris != null)
        {
            debris.Play();
        }

        if (debrisLegacy != null)
        {
            debrisLegacy.Emit();
        }
    }
}
