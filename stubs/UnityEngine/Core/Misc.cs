// Stand-in for the Unity engine (UnityEngine): WWW/WWWForm (real HTTP, to this machine only), the Android bridge (absent here), and the immediate-mode GUI and Gizmos (draw nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A real HTTP request (GET, or POST with a form) run in the background; yield it to wait until done.
	/// Only this machine is ever contacted: GAME_HOST_OVERRIDE="name=127.0.0.1:port[,name2=...]" points a host name
	/// the game's addresses name at a local server; a request for any other than a loopback host ends with an error, unsent.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false });
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Task = Task.Run(async () =>
			{
				try
				{
					var uri = new Uri(url);
					foreach (string entry in (Environment.GetEnvironmentVariable("GAME_HOST_OVERRIDE") ?? "").Split(','))
					{
						string[] pair = entry.Split('=', 2);
						if (pair.Length < 2 || !pair[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
						var to = new Uri("http://" + pair[1].Trim());
						uri = new UriBuilder(uri) { Host = to.Host, Port = to.Port }.Uri;
					}
					if (!uri.IsLoopback) { m_Error = "no network here: " + uri.Host + " is not on this machine (see GAME_HOST_OVERRIDE)"; return; }
					var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						if (headers != null && headers.TryGetValue("Content-Type", out string ct)) req.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
					}
					HttpResponseMessage res = await s_Http.SendAsync(req);
					m_Bytes = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception e) { m_Error = e.InnerException != null ? e.InnerException.Message : e.Message; }
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>Null when the request succeeded. Reading the results waits for the request.</summary>
		public string error { get { m_Task.Wait(); return m_Error; } }
		public byte[] bytes { get { m_Task.Wait(); return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }

		/// <summary>Form encoding: spaces become '+'.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	/// <summary>Form fields as application/x-www-form-urlencoded, or multipart/form-data once a file is added.</summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly List<(string name, byte[] data, string file, string mime)> m_Files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			m_Files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}
	}

	/// <summary>There is no Java VM here: objects can be made, calls do nothing and return default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}
