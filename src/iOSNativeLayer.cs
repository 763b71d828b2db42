/*
 * Declares native functions linked into the iOS build through "__Internal", for passing a JSON
 * string and for starting or leaving the game, plus a static JSON string field.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class iOSNativeLayer : MonoBehaviour {
	static public string s_jsonParams;

	[DllImport("__Internal", EntryPoint="setJSONStringParam")]
	public static extern void setJSONStringParam(string json);

	[DllImport("__Internal", EntryPoint="startiOSGame")]
	public static extern void startiOSGame();

	[DllImport("__Internal", EntryPoint="returnToNemesis")]
	public static extern void returnToNemesis();
}
