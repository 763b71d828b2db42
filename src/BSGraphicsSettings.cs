/*
 * Scales particle emission, reflection texture size and the texture mip limit from one static
 * quality level, read here as a 0 to 1 value. Start snapshots the starting settings of every
 * ParticleSystem in the scene, so later calls scale from those originals instead of compounding.
 * AdjustLevel stores a new level and pushes it to the scene's instance when one is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSGraphicsSettings : MonoBehaviour {
    public static float level = 1;

    List<ParticlesInfo> particlesInfo;
    SurfaceReflection surfaceReflection;

    public class ParticlesInfo {
        public ParticleSystem particles;
        /// <summary>
        /// Captured once in the constructor; SetLevel always scales these stored values, never the
        /// system's current ones.
        /// </summary>
        float emissionRate;
        int maxParticles;

        public ParticlesInfo(ParticleSystem _particles) {
            particles = _particles;
            emissionRate = particles.emissionRate;
            maxParticles = particles.maxParticles;
        }

        public void SetLevel(float _level) {
            // The factor level * 0.9 + 0.1 maps level 0 to 10% and level 1 to 100%; for example, a
            // rate of 50 at level 0.5 becomes 50 * 0.55 = 27.5.
            float scaledRate = emissionRate * (_level * 0.9f + 0.1f);
            int scaledMaxParticles = (int)(maxParticles * (_level *0.9f + 0.1f));

            // Results at or below 1 are raised to 2, and the rate is then capped at the original,
            // so a system that started at rate 1 stays at 1.
            scaledRate = (scaledRate <= 1) ? 2 : scaledRate;
            scaledMaxParticles = scaledMaxParticles <= 1 ? 2 : scaledMaxParticles;

            scaledRate = scaledRate > emissionRate ? emissionRate : scaledRate;
            particles.emissionRate = scaledRate;
            particles.maxParticles = scaledMaxParticles;
        }
    }

    public static void AdjustLevel(float _level) {
        // Start also reads the static level, so a level set before this component starts still
        // takes effect.
        if(level == _level)
            return;

        level = _level;
        BSGraphicsSettings bsGraphicsSettings = FindObjectOfType<BSGraphicsSettings>();
        if(bsGraphicsSettings != null)
            bsGraphicsSettings.SetLevel(level);
    }

    void Start () {
        particlesInfo = new List<ParticlesInfo>();
        ParticleSystem[] particlesAll = FindObjectsOfType<ParticleSystem>();
        for(int i = 0, iLen = particlesAll.Length; i < iLen; i++) {
            particlesInfo.Add(new ParticlesInfo(particlesAll[i]));
        }
        surfaceReflection = FindObjectOfType<SurfaceReflection>();

        SetLevel(level);
    }

    public void SetLevel(float _level) {
        SetParticlesLevel(_level);
        if(surfaceReflection != null) {
            if(_level >= 0.5f) {
                // At 0.5 or above, the size works out to 512 * level, so 0.5 gives 256 and 1 gives
                // 512. Below 0.5 only willDisable is set, and enabled is left as it is.
                surfaceReflection.m_TextureSize = (int)(512 * (0.5f + (_level - 0.5f)));
                surfaceReflection.willDisable = false;
                surfaceReflection.enabled = true;
            }
            else {
                surfaceReflection.willDisable = true;
            }
        }
        // The limit is 3 - 2 * level, truncated by the cast: level 1 gives 1, 0.6 gives 1.8 and so
        // 1, and 0 gives 3.
        float lod = 2 - _level * 2;
        lod += 1;
        QualitySettings.masterTextureLimit = (int)(lod);
    }

    public void SetParticlesLevel(float _level) {
        for(int i = 0, iLen = particlesInfo.Count; i < iLen; i++) {
            // Skips particle systems destroyed since Start, which Unity's null check reports as
            // null.
            if(particlesInfo[i].particles != null) {
                particlesInfo[i].SetLevel(_level);
            }
        }
    }
}
