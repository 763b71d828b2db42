/*
 * On Escape, when no modal panel is open and CanQuit allows it, asks through ModalPanel whether to
 * exit, passing Quit.
 */
using UnityEngine;

public class DeviceQuitButton : MonoBehaviour
{
	public GameObject[] inactiveAllInGameObjects;
	public GameObject[] activeAtleastOneInGameObjects;

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !ModalPanel.IsActive())
			if (CanQuit())
				ModalPanel.Show("Do you want to exit?", null, Quit, null, null, "yes", "no");
	}

	/// <summary>
	/// Returns false if any object in the first list is active; otherwise returns true only when at
	/// least one object in the second list is active, so an empty second list never allows
	/// quitting.
	/// </summary>
	bool CanQuit()
	{
		for (int i = 0, l= inactiveAllInGameObjects.Length ; i < l; i++) 
		{
			if (inactiveAllInGameObjects[i] != null && inactiveAllInGameObjects[i].activeInHierarchy)
				return false;
		}
		for (int i = 0, l= activeAtleastOneInGameObjects.Length ; i < l; i++) 
		{
			if (activeAtleastOneInGameObjects[i] != null && activeAtleastOneInGameObjects[i].activeInHierarchy)
				return true;
		}
		return false;
	}

	public void Quit()
	{
		Application.Quit();
	}
}
