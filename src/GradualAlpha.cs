/*
 * Varies a UI Graphic's alpha each frame with Perlin noise, roughly between min and max given on a
 * 0-255 scale; Awake randomizes the starting time so copies differ.
 */
using UnityEngine;

public class GradualAlpha : MonoBehaviour {

	public float min;
	public float max;
	public float speed;
	private float elapsed;
	// Use this for initialization
	void Awake () {
		elapsed = Random.value * 100f;
	}
	
	// Update is called once per frame
	void Update () {
		elapsed += Time.deltaTime;
		var graphic = GetComponent<UnityEngine.UI.Graphic> ();
		var color = graphic.color;
		color.a = ((min + (max - min) * .5f) + (Mathf.PerlinNoise (elapsed * speed, 0) * (max - min) - (max - min) * .5f)) / 255.0f;
		graphic.color = color;
	}
}
