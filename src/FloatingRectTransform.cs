/*
 * Bobs a RectTransform up and down on a sine wave, each instance starting at a random phase.
 */
using UnityEngine;

public class FloatingRectTransform: MonoBehaviour
{
    float elapsed = 0.0f;

    Vector2 origin;

    void Awake()
    {
        elapsed = Random.value * 100.0f;
        origin = GetComponent<RectTransform>().anchoredPosition;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // The y position swings between -65 and -55, and x stays at zero.
        GetComponent<RectTransform>().anchoredPosition =
            Vector2.up * (-60 + Mathf.Sin(elapsed * 1) * 5);
    }
}
