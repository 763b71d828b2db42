/*
 * Spells a string into a holder object, one cloned CharText per character, and animates it in with
 * one of three effects. Each DisplayTextEffect call sets isAnimating, clears the holder and spawns
 * invisible letters. It then runs a coroutine that switches the holder's GridLayoutGroup off, on
 * and off, so the grid places the letters and then lets go of them. The laid-out positions are
 * recorded and used as tween targets. Effect 1 slides letters in from x = 10, effect 2 turns them
 * flat outward from the middle, and effect 3 fades them in left to right. Every effect shares
 * textHolder and the letter arrays, so a new call during an animation reassigns what the running
 * coroutines read.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class CMPTextTweenController : MonoBehaviour {
	/// <summary>
	/// Positions recorded after layout: world space for effect 1, local space for effects 2 and 3.
	/// </summary>
	Vector3[] CharTextArrayInitialPosition;
	GameObject[] CharTextArray;
	public GameObject CharText;
	/// <summary>
	/// Set at the start of every effect and cleared once the final letter's tween has started, so
	/// tweens may still be playing when it is false; CMPTeamButton reads it to block clicks.
	/// </summary>
	public bool isAnimating;
	/// <summary>
	/// Holder from the latest call; the grid coroutines read it after their waits.
	/// </summary>
	GameObject textHolder;
	
	private static CMPTextTweenController instance = null;
	
	public static CMPTextTweenController Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		instance = this;
	}
	
	
	
	public void DisplayTextEffect1(string TextToDisplay, int fontsize, GameObject TextHolder){
		isAnimating = true;
		textHolder = TextHolder;
		// Destroy is deferred to the end of the frame, so old letters still exist while new ones
		// are added; they are gone before the grid is enabled 0.1 s later.
		ClearTextHolder (TextHolder);
		string TextToDisplayStr = TextToDisplay;
		CharTextArray = new GameObject[TextToDisplayStr.Length];
		CharTextArrayInitialPosition = new Vector3[TextToDisplayStr.Length];
		for (int letterIndex = 0; letterIndex < TextToDisplayStr.Length; letterIndex ++) {
			GameObject CharacterText = Instantiate(CharText);
			CharacterText.SetActive(true);
			CharacterText.transform.SetParent(TextHolder.transform);
			CharacterText.GetComponent<Text>().text = TextToDisplayStr[letterIndex].ToString();
			CharacterText.transform.localScale = new Vector3(1,1,1);
			CharacterText.GetComponent<Text>().fontSize = fontsize;
			Color CharTextColor = CharacterText.GetComponent<Text>().color;
			// Alpha 0 hides each letter until its turn in the reveal, while the grid still gives
			// it a place.
			CharacterText.GetComponent<Text>().color = new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,0);
			CharTextArray[letterIndex] = CharacterText; 
		}
		
		StartCoroutine("FixGridLayoutGroup");
	}
	
	/// <summary>
	/// Off, wait, on, wait, off: enabling lets the grid lay out the new children, and disabling
	/// afterwards stops it from overriding the tweened positions.
	/// </summary>
	IEnumerator FixGridLayoutGroup(){
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		ResetTextPosition ();
	}

	void ResetTextPosition(){
		for (int letterIndex = 0; letterIndex < CharTextArray.Length; letterIndex ++) {
			CharTextArrayInitialPosition[letterIndex] = CharTextArray[letterIndex].transform.position;
			// Every letter starts at world x = 10, keeping its own y and z, and ShowText tweens it
			// back to the recorded position.
			CharTextArray[letterIndex].transform.position = new Vector3(10,CharTextArrayInitialPosition[letterIndex].y,CharTextArrayInitialPosition[letterIndex].z);
		}
		StartCoroutine("ShowText");
	}
	
	/// <summary>
	/// Starts are 0.05 s apart, so "CHOOSE A PLAYER SLOT" (20 characters) clears isAnimating after
	/// about 1.0 s, before the last 0.4 s tween finishes.
	/// </summary>
	IEnumerator ShowText(){
		for (int letterIndex = 0; letterIndex < CharTextArray.Length; letterIndex ++) {
			Color CharTextColor = CharTextArray[letterIndex].GetComponent<Text>().color;
			CharTextArray[letterIndex].GetComponent<Text>().color = new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,1);
			CharTextArray[letterIndex].transform.DOMove(CharTextArrayInitialPosition[letterIndex],0.4f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.05f);
		}
		isAnimating = false;
	}
	
	public void ClearTextHolder(GameObject TextHolder){
		foreach(Transform child in TextHolder.transform){
			Destroy(child.gameObject);
		}
	}
	
	
	public void DisplayTextEffect2(string TextToDisplay, int fontsize, GameObject TextHolder){
		isAnimating = true;
		textHolder = TextHolder;
		ClearTextHolder (TextHolder);
		string TextToDisplayStr = TextToDisplay;
		// Picks the middle letter. With Length 5 the middle is 2: letters 0–1 turn to y 280,
		// letter 2 faces front, and letters 3–4 turn to y 80. With Length 6 the middle is 3, so
		// the left side gets three turned letters and the right side gets two.
		int textLengthDivBy2 = (TextToDisplayStr.Length/2);
		CharTextArray = new GameObject[TextToDisplayStr.Length];
		CharTextArrayInitialPosition = new Vector3[TextToDisplayStr.Length];
		for (int letterIndex = 0; letterIndex < TextToDisplayStr.Length; letterIndex ++) {
			GameObject CharacterText = Instantiate(CharText);
			CharacterText.SetActive(true);
			CharacterText.transform.SetParent(TextHolder.transform);
			CharacterText.transform.localScale = new Vector3(1,1,1);
			// Zeroed before layout; the grid coroutine then gives each letter its real place.
			CharacterText.transform.localPosition = new Vector3(0,0,0);
			CharacterText.GetComponent<Text>().text = TextToDisplayStr[letterIndex].ToString();
			
			CharacterText.GetComponent<Text>().fontSize = fontsize;
			
			if(letterIndex < textLengthDivBy2){
				CharacterText.transform.localEulerAngles = new Vector3(0,280,0);
			}
			else if(letterIndex == textLengthDivBy2){
				CharacterText.transform.localEulerAngles = new Vector3(0,0,0);
			}
			else if(letterIndex > textLengthDivBy2){
				CharacterText.transform.localEulerAngles = new Vector3(0,80,0);
			}
			
			Color CharTextColor = CharacterText.GetComponent<Text>().color;
			CharacterText.GetComponent<Text>().color = new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,0);
			CharTextArray[letterIndex] = CharacterText; 
		}
		
		StartCoroutine("FixGridLayoutGroup2");
	}
	
	IEnumerator FixGridLayoutGroup2(){
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		SavePosition ();
	}
	
	void SavePosition(){
		for (int letterIndex = 0; letterIndex < CharTextArray.Length; letterIndex ++) {
			CharTextArrayInitialPosition[letterIndex] = CharTextArray[letterIndex].transform.localPosition;
		}
		// Both coroutines run together from the middle letter, so the reveal spreads outward to
		// both ends at once.
		StartCoroutine("RotateLeft");
		StartCoroutine ("RotateRight");
	}
	
	IEnumerator RotateRight(){
		
		int MiddleIndex = CharTextArray.Length/2;
		for (int letterIndex = MiddleIndex; letterIndex < CharTextArray.Length; letterIndex ++) {
			CharTextArray[letterIndex].transform.localPosition = CharTextArrayInitialPosition[letterIndex];
			Color CharTextColor = CharTextArray[letterIndex].GetComponent<Text>().color;
			CharTextArray[letterIndex].GetComponent<Text>().DOColor(new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,1),0.5f);
			CharTextArray[letterIndex].transform.DORotate(new Vector3(0,0,0),0.5f);
			yield return new WaitForSeconds (0.05f);
		}
	}
	
	IEnumerator RotateLeft(){
		int MiddleIndex = CharTextArray.Length/2;
		// The left run covers the middle down to index 0, which is Length/2 + 1 letters, never
		// fewer than the right run covers. So clearing isAnimating here happens at or after the
		// right side's last start.
		for (int letterIndex = MiddleIndex; letterIndex > -1; letterIndex --) {
			CharTextArray[letterIndex].transform.localPosition = CharTextArrayInitialPosition[letterIndex];
			Color CharTextColor = CharTextArray[letterIndex].GetComponent<Text>().color;
			CharTextArray[letterIndex].GetComponent<Text>().DOColor(new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,1),0.5f);
			CharTextArray[letterIndex].transform.DORotate(new Vector3(0,0,0),0.5f);
			yield return new WaitForSeconds (0.05f);
		}
		isAnimating = false;
	}
	
	
	
	
	
	
	/// <summary>
	/// Letters keep their laid-out places and only fade in.
	/// </summary>
	public void DisplayTextEffect3(string TextToDisplay, int fontsize, GameObject TextHolder){
		isAnimating = true;
		textHolder = TextHolder;
		ClearTextHolder (TextHolder);
		string TextToDisplayStr = TextToDisplay;
		CharTextArray = new GameObject[TextToDisplayStr.Length];
		CharTextArrayInitialPosition = new Vector3[TextToDisplayStr.Length];
		for (int letterIndex = 0; letterIndex < TextToDisplayStr.Length; letterIndex ++) {
			GameObject CharacterText = Instantiate(CharText);
			CharacterText.SetActive(true);
			CharacterText.transform.SetParent(TextHolder.transform);
			CharacterText.GetComponent<Text>().text = TextToDisplayStr[letterIndex].ToString();
			CharacterText.transform.localPosition = new Vector3 (0,0,0);
			CharacterText.transform.localScale = new Vector3(1,1,1);
			CharacterText.GetComponent<Text>().fontSize = fontsize;
			Color CharTextColor = CharacterText.GetComponent<Text>().color;
			CharacterText.GetComponent<Text>().color = new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,0);
			CharTextArray[letterIndex] = CharacterText; 
		}
		
		StartCoroutine("FixGridLayoutGroup3");
	}
	
	IEnumerator FixGridLayoutGroup3(){
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		SavePosition3 ();
	}
	
	void SavePosition3(){
		for (int letterIndex = 0; letterIndex < CharTextArray.Length; letterIndex ++) {
			CharTextArrayInitialPosition[letterIndex] = CharTextArray[letterIndex].transform.localPosition;
		}
		StartCoroutine ("ShowText3");
	}
	
	
	
	/// <summary>
	/// Each yield lasts at least one frame, so letters start at most one per frame, each fading to
	/// opaque over 0.1 s.
	/// </summary>
	IEnumerator ShowText3(){
		for (int letterIndex = 0; letterIndex < CharTextArray.Length; letterIndex ++) {
			// Restores the recorded local position before the fade starts.
			CharTextArray[letterIndex].transform.localPosition = CharTextArrayInitialPosition[letterIndex];
			Color CharTextColor = CharTextArray[letterIndex].GetComponent<Text>().color;
			CharTextArray[letterIndex].GetComponent<Text>().DOColor(new Color(CharTextColor.r,CharTextColor.g,CharTextColor.b,1),0.1f);
			yield return new WaitForSeconds (0.005f);
		}
		isAnimating = false;
	}
	
	
}
