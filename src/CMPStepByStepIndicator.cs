/*
 * Shows the character-creation progress as a row of dots with a "CHARACTER CREATION STEP n" label.
 * NextStep moves a step counter forward and enlarges the matching dot, HighLightStep tweens a
 * chosen dot larger, and ResetStep returns every dot to normal scale. In the
 * PlayerCreationCaptureMain scene, Start hides the dots and runs a coroutine chain: the grid lays
 * the dots out, their positions are recorded, then each dot drops to y = -50 and is tweened back
 * up in turn.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CMPStepByStepIndicator : MonoBehaviour {
	public GameObject[] Dots;
	/// <summary>
	/// Filled by ResetDotPosition with the world positions the grid assigned; ShowDots tweens each
	/// dot back to these.
	/// </summary>
	private Vector3[] DotsInitialPosition;

	public Text txtCurrentStep;
	public GameObject DotHolder;

	public int CurrentStep;
	
	private static CMPStepByStepIndicator instance = null;
	
	public static CMPStepByStepIndicator Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// Whichever indicator runs Awake last is the one Instance returns.
		instance = this;
		DotsInitialPosition = new Vector3[Dots.Length];
	}
	
	void Start () {	
		if (Application.loadedLevelName == "PlayerCreationCaptureMain") {
			for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
				Color dotColor = Dots[dotIndex].GetComponent<Image>().color;
				Dots[dotIndex].GetComponent<Image>().color = new Color(dotColor.r,dotColor.g,dotColor.b,0);
			}
			StartCoroutine("FixGridLayoutGroup");
		}
	}
	
	/// <summary>
	/// Dots before CurrentStep are reset to white and scale 1, the dot at CurrentStep is enlarged
	/// and the counter incremented, and the break leaves later dots untouched. Example: CurrentStep
	/// 0 enlarges dot 0, sets CurrentStep to 1 and shows "STEP 1". If CurrentStep is at or past
	/// Dots.Length, every dot is reset and the counter and label stay as they are.
	/// </summary>
	public void NextStep(){
		for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
			Dots[dotIndex].GetComponent<Image>().color = Color.white;
			Dots[dotIndex].transform.localScale = new Vector3(1,1,1);
			if(dotIndex == CurrentStep){
				Dots[dotIndex].transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				CurrentStep = CurrentStep + 1;
				txtCurrentStep.text = "CHARACTER CREATION STEP " + CurrentStep.ToString();
				break;
			}
		}
	}
	
	/// <summary>
	/// Does not change CurrentStep; the label shows index + 1, and an out-of-range index leaves all
	/// dots at scale 1 with the label unchanged.
	/// </summary>
	public void HighLightStep(int index){
		for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
			Dots[dotIndex].transform.localScale = new Vector3(1,1,1);
			if(dotIndex == index){
				Dots[dotIndex].transform.DOScale(new Vector3(1.5f,1.5f,1.5f),0.3f).SetEase(Ease.Linear);
				txtCurrentStep.text = "CHARACTER CREATION STEP " + (index + 1);
			}
		}
	}
	
	public void ResetStep(){
		CurrentStep = 0;
		for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
			Dots[dotIndex].GetComponent<Image>().color = Color.white;
			Dots[dotIndex].transform.DOScale(new Vector3(1,1,1),0.3f).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// Disables the grid, waits, enables it so it places the dots, waits, then disables it again so
	/// the later position tweens are not overridden by the layout.
	/// </summary>
	IEnumerator FixGridLayoutGroup(){
		DotHolder.GetComponent<GridLayoutGroup>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		DotHolder.GetComponent<GridLayoutGroup>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		DotHolder.GetComponent<GridLayoutGroup>().enabled = false;
		ResetDotPosition ();
	}

	void ResetDotPosition(){
		for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
			DotsInitialPosition[dotIndex] = Dots[dotIndex].transform.position;
			Dots[dotIndex].transform.position = new Vector3(DotsInitialPosition[dotIndex].x,-50,DotsInitialPosition[dotIndex].z);
		}
		StartCoroutine("ShowDots");
	}
	
	/// <summary>
	/// Each dot becomes opaque and tweens home with 0.1 s between starts, so five dots begin rising
	/// over 0.4 s.
	/// </summary>
	IEnumerator ShowDots(){
		for (int dotIndex = 0; dotIndex < Dots.Length; dotIndex ++) {
			Color CharTextColor = Dots[dotIndex].GetComponent<Image>().color;
			Dots[dotIndex].GetComponent<Image>().color = new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,1);
			Dots[dotIndex].transform.DOMove(DotsInitialPosition[dotIndex],0.4f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.1f);
		}
	}
}
