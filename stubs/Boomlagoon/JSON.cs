// Stand-in for Boomlagoon JSON (Boomlagoon): a small JSON object (parse, add, get, write) handing the parsing and writing to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Boomlagoon.JSON
{
	public class JSONValue
	{
		internal readonly JToken token;

		JSONValue(JToken token)
		{
			this.token = token;
		}

		public static implicit operator JSONValue(string value) { return new JSONValue(value == null ? JValue.CreateNull() : new JValue(value)); }
		public static implicit operator JSONValue(double value) { return new JSONValue(new JValue(value)); }
		public static implicit operator JSONValue(bool value) { return new JSONValue(new JValue(value)); }
		public static implicit operator JSONValue(JSONObject value) { return new JSONValue(value == null ? (JToken)JValue.CreateNull() : value.obj); }
	}

	public class JSONObject
	{
		internal readonly JObject obj;

		public JSONObject() : this(new JObject()) { }

		JSONObject(JObject obj)
		{
			this.obj = obj;
		}

		/// <summary>Reads a JSON object; null when the text is not one.</summary>
		public static JSONObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString)) return null;
			try
			{
				using (var reader = new JsonTextReader(new StringReader(jsonString)) { DateParseHandling = DateParseHandling.None })
					return JToken.ReadFrom(reader) is JObject o ? new JSONObject(o) : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>Sets the key (a later Add of the same key replaces the value).</summary>
		public void Add(string key, JSONValue value)
		{
			obj[key] = value == null ? JValue.CreateNull() : value.token;
		}

		public JSONObject GetObject(string key)
		{
			return obj[key] is JObject o ? new JSONObject(o) : null;
		}

		public string GetString(string key)
		{
			return obj[key] is JValue v && v.Type == JTokenType.String ? (string)v : null;
		}

		public double GetNumber(string key)
		{
			return obj[key] is JValue v && (v.Type == JTokenType.Float || v.Type == JTokenType.Integer) ? (double)v : double.NaN;
		}

		public bool GetBoolean(string key)
		{
			return obj[key] is JValue v && v.Type == JTokenType.Boolean && (bool)v;
		}

		public override string ToString()
		{
			return obj.ToString(Formatting.None);
		}
	}
}
