// Stand-in for the Facebook SDK for Unity (Facebook): a sign-in service that is not here: Init completes, nobody is logged in, log-in and Graph calls answer with an error.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult { }

	public enum HttpMethod { GET, POST, DELETE }

	public static class FB
	{
		const string NotAvailable = "Facebook is not available";

		class Result : ILoginResult, IGraphResult
		{
			public string Error { get; set; }
		}

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return false; } }

		/// <summary>
		/// onHideUnity and authResponse are ignored in this stub, whereas the Facebook SDK calls
		/// onHideUnity when its dialogs pause and resume the game; onInitComplete runs here before
		/// Init returns.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			Debug.Log("FB.Init: initialized, nobody logged in");
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn("read", permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn("publish", permissions, callback);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			Debug.Log("FB.API " + method + " " + query + ": " + NotAvailable);
			if (callback != null) callback(new Result { Error = NotAvailable });
		}

		static void LogIn(string kind, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string asked = permissions == null ? "" : string.Join(", ", permissions);
			Debug.Log("FB log-in with " + kind + " permissions [" + asked + "]: " + NotAvailable);
			if (callback != null) callback(new Result { Error = NotAvailable });
		}
	}
}
