/*
 * Pulses the attached RectTransform in a repeating one-second rhythm: a hard pulse, then a soft
 * pulse 0.75 s later, each easing back to normal size.
 */
using UnityEngine;

public class ButtonBeat : MonoBehaviour
{
	RectTransform rect = null;

    float elapsed = 1.0f;
	private float scale;
	private bool isSoft;
	
	public float hardScale = 1.5f;
	public float softScale = 1.25f;
	
    void Awake()
    {
        rect = GetComponent<RectTransform>();
        scale = 1;
    }
    
    void Update()
    {
        if (elapsed > 0.0f)
        {
            elapsed -= Time.deltaTime;
        }
        else
        {
            if (isSoft)
            {
                elapsed += 0.25f;
                scale = softScale;
            }
            else
            {
                elapsed += 0.75f;
                scale = hardScale;
            }
            isSoft = !isSoft;
        }
		
		if(scale > 1)
		{
			// Scale shrinks by one unit per second, so a hard pulse of 1.5 settles at 1 after 0.5
			// s.
			scale -= Time.deltaTime;
		}
		
		if(scale < 1)
		{
			scale = 1;
		}
        rect.localScale = Vector3.one * scale;
    }
}
