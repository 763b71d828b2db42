// Stand-in for Native Toolkit (Ryan Hamilton): the device's gallery and camera: on the frame after the call, both return the image file that the setting GAME_PICK_IMAGE names, or "Cancelled" when it names none.
using System;
using System.IO;
using UnityEngine;

public class NativeToolkit : MonoBehaviour
{
	public static event Action<Texture2D, string> OnImagePicked;
	public static event Action<Texture2D, string> OnCameraShotComplete;

	bool isCamera;

	public static void PickImage()
	{
		Open(false);
	}

	public static void TakeCameraShot()
	{
		Open(true);
	}

	// The device's picker answers once its own screen has closed: on a later frame, not within the call.
	static void Open(bool isCamera)
	{
		new GameObject("NativeToolkit").AddComponent<NativeToolkit>().isCamera = isCamera;
	}

	void Update()
	{
		string path;
		Texture2D image = LoadChosenImage(isCamera ? "TakeCameraShot" : "PickImage", out path);
		Destroy(gameObject);
		Action<Texture2D, string> answer = isCamera ? OnCameraShotComplete : OnImagePicked;
		if (answer != null) answer(image, path);
	}

	static Texture2D LoadChosenImage(string what, out string path)
	{
		path = Environment.GetEnvironmentVariable("GAME_PICK_IMAGE");
		if (!string.IsNullOrEmpty(path) && File.Exists(path))
		{
			path = Path.GetFullPath(path);
			Texture2D image = new Texture2D(2, 2);
			if (image.LoadImage(File.ReadAllBytes(path)))
			{
				Debug.Log("NativeToolkit " + what + ": " + path + " (" + image.width + "x" + image.height + ")");
				return image;
			}
		}
		Debug.Log("NativeToolkit " + what + ": Cancelled");
		path = "Cancelled";
		return null;
	}
}
