/*
 * Shows the end-of-quarter panel or the winner panel, loading the winner logo from a Resources
 * path, then triggers the panel's Show and this object's own Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
	public GameObject endQuarter;
	public GameObject winner;
	public Animator panel;
	public Image logo;
	
	public void ShowEndQuarter()
	{
		endQuarter.SetActive(true);
		panel.SetTrigger("Show");
		GetComponent<Animator>().SetTrigger("startShow");
	}
	
	public void ShowWinner(string logoLocation)
	{
		logo.sprite = Resources.Load<Sprite>(logoLocation);
		winner.SetActive(true);
		panel.SetTrigger("Show");
		GetComponent<Animator>().SetTrigger("startShow");
	}
}
