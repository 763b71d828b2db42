/*
 * Binds a Toggle to BSGameManager.userJerseyIndex: on means 0, off means 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class JerseyToggleButton : MonoBehaviour
{
	void Start ()
	{
		GetComponent<Toggle>().isOn = BSGameManager.userJerseyIndex == 0;
	}

	public void OnToggle (bool value)
	{
		BSGameManager.userJerseyIndex = value ? 0 : 1;
	}
}
