/*
 * After a start delay, the image alpha pulses from 0 to 1 and back while the image spins, then
 * pauses 3 seconds before each new pulse. OnEnable resets this cycle and gives a random starting
 * rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpotlightImage : MonoBehaviour
{
	public float delay;
	float newDelay;
	RectTransform rect;
	Image img;
	float elapsed;
	float wait 	= 0;
	float dir 	= 1;
	float mult 	= 4;

	// Use this for initialization
	void Awake ()
	{
		rect 	= GetComponent<RectTransform>();
		img 	= GetComponent<Image>();
	}
	
	void OnEnable ()
	{
		// A delay of 8 gives 8/4 + 3 = 5 seconds before the first pulse.
		newDelay	= (delay / mult) + 3;
		dir 		= 1;
		elapsed 	= 0;
		wait 		= 0;

		rect.localScale 	= Vector3.one;
		Color newColor 		= img.color;
		newColor.a 			= 0;
		img.color 			= newColor;

		rect.Rotate(Vector3.forward * Random.value * 360);
	}

	// Update is called once per frame
	void Update ()
	{
		if(newDelay > 0)
		{
			newDelay -= Time.deltaTime;
			return;
		}

		if(wait > 0)
		{
			wait -= Time.deltaTime;
			return;
		}

		// Alpha changes at 2 per second, so each fade in or out lasts 0.5 seconds. The image spins
		// only while fading.
		elapsed += (Time.deltaTime * dir * mult) * 0.5f;
		
		rect.Rotate(Vector3.forward * Time.deltaTime * 180);

		if(elapsed > 1)
		{
			dir = -1;
			elapsed = 1;
		}
		else if(elapsed < 0)
		{
			dir = 1;
			elapsed = 0;
			wait = 3;
		}

		Color newColor 		= img.color;
		newColor.a 			= elapsed;
		img.color 			= newColor;
	}
}
