// Stand-in for UniAndroidPermission (community plugin): the device grants every permission.
using System;
using UnityEngine;

public enum AndroidPermission { CAMERA, READ_EXTERNAL_STORAGE, WRITE_EXTERNAL_STORAGE }

public class UniAndroidPermission : MonoBehaviour
{
	public static bool IsPermitted(AndroidPermission permission)
	{
		// Always true here, unlike the plugin, which asks Android whether the permission is
		// granted.
		return true;
	}

	public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null)
	{
		Debug.Log("Permission " + permission + " granted");
		if (onAllow != null) onAllow();
	}
}
