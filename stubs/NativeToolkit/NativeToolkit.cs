// Stand-in for Native Toolkit (Ryan Hamilton): the device's gallery and camera: both return the image file that the setting GAME_PICK_IMAGE names, or "Cancelled" when it names none.
using System;
using System.IO;
using UnityEngine;

public class NativeToolkit : MonoBehaviour
{
	public static event Action<Texture2D, string> OnImagePicked;
	public static event Action<Texture2D, string> OnCameraShotComplete;

	public static void PickImage()
	{
		string path;
		Texture2D image = LoadChosenImage("PickImage", out path);
		if (OnImagePicked != null) OnImagePicked(image, path);
	}

	public static void TakeCameraShot()
	{
		string path;
		Texture2D image = LoadChosenImage("TakeCameraShot", out path);
		if (OnCameraShotComplete != null) OnCameraShotComplete(image, path);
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
