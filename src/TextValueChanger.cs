/*
 * Shows a slider value with two decimals, so 0.456 reads 0.46.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextValueChanger : MonoBehaviour
{
	public void OnSliderChanged(float val) 
	{
		GetComponent<Text>().text = val.ToString("F2");
	}
}
