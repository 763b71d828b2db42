/*
 * Plays fade-in and fade-out through the Animator's triggers.
 */
using UnityEngine;

public class FadeInFadeOutAnim : MonoBehaviour {

	private Animator animator;
	
	public void Awake()
	{
		animator = GetComponent<Animator>();
	}
	
	public void Show()
	{
		if (animator == null)
			animator = GetComponent<Animator>();
		
		// Clears the opposite trigger first so a pending fade-out cannot fire after this fade-in.
		animator.ResetTrigger("fadeout");
		animator.SetTrigger("fadein");
		
	}
	
	public void Hide()
	{
		animator.ResetTrigger("fadein");
		animator.SetTrigger("fadeout");
	}
}
