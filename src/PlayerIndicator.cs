/*
 * Drives the markers drawn around a player. Each frame it moves itself to a followed target, and
 * while user control is on it spins the user and release markers. It can also show, fade out or
 * rescale the release marker on request. Awake caches the sprite renderers found under the two
 * marker transforms, so ShowUserIndicator and the fade methods need Awake to have run first.
 */
using UnityEngine;

public class PlayerIndicator : MonoBehaviour
{
	public Transform userIndicatorTransform;
	public Transform releaseIndicatorTransform;
	private SpriteRenderer userIndicatorSpriteRenderer;
	private SpriteRenderer releaseIndicatorSpriteRenderer;
	public PolygonGenerator shootAccuracyIndicator;
	private float shootAccuracy;
	private bool isUserControl;
	
	[HideInInspector]
	public Transform targetTransform;
	
	private Transform thisTransform;
	
	void Awake ()
	{
		thisTransform = transform;
	
		userIndicatorSpriteRenderer = userIndicatorTransform.GetComponentInChildren<SpriteRenderer>();
		releaseIndicatorSpriteRenderer = releaseIndicatorTransform.GetComponentInChildren<SpriteRenderer>();

	}

	public void ShowUserIndicator (bool willShow)
	{
		// Stored so that LateUpdate spins the markers only while they are shown.
		isUserControl = willShow;
		
		userIndicatorSpriteRenderer.enabled = willShow;
		releaseIndicatorSpriteRenderer.enabled = willShow;
		
		ShowHideAccuracyIndicator(willShow);
	}
	
	public void ShowReleaseIndicator ()
	{
		if (releaseIndicatorSpriteRenderer != null) {
			releaseIndicatorSpriteRenderer.color = Color.white;
		}
		// Cancelling a fade that is still running stops it from overwriting the opaque white set
		// just above.
		if (releaseIndicatorTween != null) {
			releaseIndicatorTween.destroy();
		}
	}
	
	Tween releaseIndicatorTween;
	public void FadeOutReleaseIndicator ()
	{
		if (releaseIndicatorSpriteRenderer != null) {
			// Tweens the colour to fully transparent white over two seconds. The handle is kept so
			// that ShowReleaseIndicator can cancel the fade.
			releaseIndicatorTween = Go.to(releaseIndicatorSpriteRenderer, 2.0f, new TweenConfig().colorProp("color", new Color(1,1,1,0)) );
		}
	}
	
	public void UpdateReleaseIndicator (float scale)
	{
		if (releaseIndicatorTransform != null) {
			releaseIndicatorTransform.localScale = Vector3.one * scale;
		}
	}
	
	public void ShowHideAccuracyIndicator (bool willShow)
	{
	}
	
	public void UpdateShootAccuracyIndicator (float accuracy)
	{
		if (shootAccuracy != accuracy) {
			shootAccuracy = accuracy;
		}
	}
	
	void LateUpdate ()
	{
		
		// LateUpdate runs after every Update, so this follows the target's position for the
		// current frame.
		if (targetTransform != null) {
			thisTransform.position = targetTransform.position.FloorPosition();
		}
		
		if (isUserControl) {
			if (userIndicatorTransform != null) {
				// The user marker turns 180 degrees per second about the back axis and the release
				// marker 360 degrees per second the other way, so the two counter-rotate at rates
				// that do not depend on frame rate.
				userIndicatorTransform.Rotate (Vector3.back * Time.deltaTime * 180);
			}
			
			if (releaseIndicatorTransform != null) {
				releaseIndicatorTransform.Rotate (Vector3.forward * Time.deltaTime * 360);
			}
		}
	}
}
