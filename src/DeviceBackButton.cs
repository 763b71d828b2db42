/*
 * Lets only the front-most enabled back button answer the Escape key. Whenever a button is enabled
 * or disabled, CheckDepth rescans all buttons and marks the deepest one as on top.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeviceBackButton : MonoBehaviour
{
	[HideInInspector]
	public bool isOnTop = true;
	public UnityEvent backEvent;

	void OnEnable()
	{
		CheckDepth(null);
	}
	
	private void CheckDepth(DeviceBackButton exemptedBackButton)
	{
		DeviceBackButton[] buttons = GameObject.FindObjectsOfType<DeviceBackButton>();
		int maxDepth = 0;
		DeviceBackButton maxButton = null;
		
		for (int i = 0, l = buttons.Length; i < l; i++)
		{
			DeviceBackButton button = buttons[i];
			if (button == exemptedBackButton)
				continue;
			
			CanvasRenderer canvasRenderer = button.GetComponent<CanvasRenderer>();
			if (canvasRenderer != null)
			{
				Canvas canvas = button.transform.root.GetComponent<Canvas>();
				if (canvas != null)
				{
					// Depth is absoluteDepth plus 1000 per sorting-order step, so order 2 at depth
					// 15 scores 2015; maxDepth starts at 0, so a button scoring 0 or less never
					// wins.
					if (canvasRenderer.absoluteDepth + canvas.sortingOrder * 1000 > maxDepth)
					{
						maxDepth = canvasRenderer.absoluteDepth + canvas.sortingOrder * 1000;
						maxButton = button;
					}
				}
			}
		}
		
		// With more than one button, those that have a CanvasRenderer are cleared and those
		// without stay on top; a lone button keeps its flag.
		for (int i = 0, l = buttons.Length; i < l && l > 1; i++)
		{
			if (buttons[i].GetComponent<CanvasRenderer>())
				buttons[i].isOnTop = false;
			else
				buttons[i].isOnTop = true;
		}	
		
		if (maxButton != null)
			maxButton.isOnTop = true;
	}
	
	void OnDisable ()
	{
		CheckDepth(this);
	}

	void Update ()
	{
		if (isOnTop)
			if (Input.GetKeyDown(KeyCode.Escape) && !ModalPanel.IsActive())
				 if (backEvent != null) backEvent.Invoke();
	}
}
