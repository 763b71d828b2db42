using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves this transform's local position with Perlin noise, then puts it back.
/// </summary>
public class PerlinShake : MonoBehaviour {

    /// <summary>
    /// Ticking this in the inspector plays one shake on the next frame.
    /// </summary>
    public bool           test;
    public float     duration = 0.5f;
    public float     speed = 1f;
    public float     magnitude = 0.1f;

    // The last shake's start position; isShaking stays set until it is back there, also when
    // that shake was stopped midway.
    Vector3 originalCamPos;
    bool isShaking;

    public void PlayShake()
    {
        // Stops any running shake first, back where it started, so two never add together.
        if (isShaking)
        {
            transform.localPosition = originalCamPos;
        }
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

    void Update()
    {
        if( test )
        {
            test = false;
            PlayShake();
        }
    }

    IEnumerator Shake() {

        float elapsed = 0.0f;

        originalCamPos = transform.localPosition;
        isShaking = true;
        // A random start along the noise line makes each shake follow a different path.
        float randomStart = UnityEngine.Random.Range(-1000.0f, 1000.0f);

        while (elapsed < duration) {

            elapsed += Time.deltaTime;          

            float percentComplete = elapsed / duration;         
            // Stays at 1 for the first half, then falls linearly to 0. At 75% of the duration it
            // is 0.5.
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float alpha = randomStart + speed * percentComplete;
            float x = (Util.Noise.GetNoise(alpha, 0.0, 0.0) * 2.0f - 1.0f);
            float y = (Util.Noise.GetNoise(0.0, alpha, 0.0) * 2.0f - 1.0f);

            x *= magnitude * damper;
            y *= magnitude * damper;

            transform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);         

            yield return null;
        }

        // Returns exactly to the start position, since the last noise frame may be off-centre.
        transform.localPosition = originalCamPos;
        isShaking = false;
    }
}
