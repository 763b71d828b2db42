/*
 * Spells out a string inside a holder by cloning the template text object once per character, each
 * starting invisible. A coroutine chain then lets the holder's GridLayoutGroup place the clones,
 * records those places and fades the characters in one after another. isAnimating stays true until
 * the last fade has started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;




public class BELNERENTextTweenPrivateController : MonoBehaviour 
{
	
	/// <summary>
	/// Filled by SavePosition3 in step with CharTextArray; both arrays are rebuilt at the string's
	/// length on each call.
	/// </summary>
	private Vector3[] CharTextArrayInitialPosition;
	private GameObject[] CharTextArray;
	private GameObject textHolder;

	public GameObject CharText;
	public bool isAnimating;

	void OnEnable()
	{
		textHolder = transform.gameObject;
	}

	void ClearTextHolder()
	{
		foreach(Transform child in textHolder.transform)
		{
			Destroy(child.gameObject);
		}
	}

	
	
	public void DisplayTextEffect3 (string TextToDisplay , int fontsize, GameObject TextHolder)
	{
		isAnimating = true;
		textHolder = TextHolder;
		// Clearing first keeps clones from an earlier call out of the new layout.
		ClearTextHolder();
		string txtToDisplay = TextToDisplay;
		CharTextArray = new GameObject[txtToDisplay.Length];
		CharTextArrayInitialPosition = new Vector3 [txtToDisplay.Length];
		for (int i = 0; i < txtToDisplay.Length ; i++)
		{
			GameObject go = Instantiate(CharText);
			go.SetActive(true);
			go.transform.SetParent(textHolder.transform);
			go.GetComponent<Text>().text = txtToDisplay[i].ToString();
			go.transform.localPosition = new Vector3(0, 0, 0); 	
			go.transform.localScale = new Vector3(1, 1, 1); 
			go.GetComponent<Text>().fontSize = fontsize;
			Color CharTextColor = go.GetComponent<Text>().color;
			go.GetComponent<Text>().color = new Color(CharTextColor.r , CharTextColor.g , CharTextColor.b , 0);
			CharTextArray[i] = go;
		}
		StartCoroutine ("FixGridLayoutGroup3");
	}

	IEnumerator FixGridLayoutGroup3()
	{
		// Disabling, enabling and disabling the grid across 0.1 s waits forces one layout pass and
		// then freezes it. An empty string still waits about 0.2 s before isAnimating clears.
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		yield return new WaitForSeconds (0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = true;
		yield return new WaitForSeconds (0.1f);
		textHolder.GetComponent<GridLayoutGroup>().enabled = false;
		SavePosition3 ();
	}

	void SavePosition3()
	{
		for (int i = 0; i < CharTextArray.Length ; i++) 
		{
			if (CharTextArray [i] != null) 
			{
				CharTextArrayInitialPosition [i] = CharTextArray [i].transform.localPosition;
			}
		}
		StartCoroutine ("ShowText3");
	}

	IEnumerator ShowText3()
	{
		for (int i = 0; i < CharTextArray.Length; i++) 
		{
			if (CharTextArray [i] != null) 
			{
				CharTextArray[i].transform.localPosition = CharTextArrayInitialPosition [i];
				Color CharTextColor = CharTextArray [i].GetComponent<Text>().color;
				CharTextArray[i].GetComponent<Text>().DOColor(new Color (CharTextColor.r , CharTextColor.g , CharTextColor.b , 1), 0.1f);
				// Each fade lasts 0.1 s but the next starts after 0.005 s, so several characters
				// fade together.
				yield return new WaitForSeconds (0.005f);
			}
		}
		isAnimating = false;
	}
	
	
}
