/*
 * AnimationDone sets the linked TitleScreen's animationDone flag and logs it.
 */
using UnityEngine;

public class TapToStartDone : MonoBehaviour {
	public TitleScreen titleScreen;
	public void AnimationDone()
	{
		titleScreen.animationDone = true;
		BSDebugger.Log("AnimationDone");
	}
}
