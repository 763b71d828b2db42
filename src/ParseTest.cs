/*
 * Runs only on Android and forwards each incoming Parse push notification to a Java helper class.
 */
using UnityEngine;
using Parse;

public class ParseTest : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
		ParsePush.ParsePushNotificationReceived += (object sender, ParsePushNotificationEventArgs args) =>
		{
			AndroidJavaClass ParseUnityHelper = new AndroidJavaClass("com.parse.ParseUnityHelper");
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject CurrentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			// The helper receives the current activity and the raw payload string, and the three
			// Java references are disposed of right after the call.
			ParseUnityHelper.CallStatic("handleParsePushNotificationReceived", new object[] { CurrentActivity, args.StringPayload });
			CurrentActivity.Dispose();
			UnityPlayer.Dispose();
			ParseUnityHelper.Dispose();
		};
	}

	// Update is called once per frame
	void Update()
	{

	}
}
