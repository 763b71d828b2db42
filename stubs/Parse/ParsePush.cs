// Stand-in for the Parse Unity SDK (Parse): there is no push server, so no push notification ever arrives.
using System;

namespace Parse
{
	public static class ParsePush
	{
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived;
	}

	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; private set; }
	}
}
