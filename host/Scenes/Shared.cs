// Parts that several scenes hold: the modal dialog and the tour arrow it puts on buttons.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The one ModalPanel of a scene (yes/no/cancel buttons, each with its label).</summary>
	static ModalPanel ModalPanelSet(Transform canvas)
	{
		var modal = Build.Panel("ModalPanel", canvas, 0, 0, Screen.width, Screen.height).AddComponent<ModalPanel>();
		var panel = modal.modalPanelObject = Build.Panel("Dialog", modal.transform, 0, 0, 800, 500);
		modal.header = Build.Label("Header", panel.transform);
		modal.question = Build.Label("Question", panel.transform);
		modal.yesButton = Build.Button("Yes", panel.transform, -250, -180, 200, 80);
		modal.noButton = Build.Button("No", panel.transform, 0, -180, 200, 80);
		modal.cancelButton = Build.Button("Cancel", panel.transform, 250, -180, 200, 80);
		foreach (var button in new[] { modal.yesButton, modal.noButton, modal.cancelButton })
			Build.Label("Text", button.transform);
		if (tourArrowPrefab == null) tourArrowPrefab = TourArrowPrefab();
		modal.arrowPrefab = tourArrowPrefab;
		return modal;
	}

	static ArrowPopup tourArrowPrefab;

	/// <summary>The tour arrow SpawnArrow puts on a button: an image bobbing under its spot, catching no taps.</summary>
	static ArrowPopup TourArrowPrefab()
	{
		var arrow = Engine.CreatePrefab("TourArrow");
		arrow.AddComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
		var image = Build.Panel("Arrow", arrow.transform, 0, 0, 60, 60).AddComponent<Image>();
		image.raycastTarget = false;
		image.gameObject.AddComponent<FloatingRectTransform>();
		return arrow.AddComponent<ArrowPopup>();
	}
}
