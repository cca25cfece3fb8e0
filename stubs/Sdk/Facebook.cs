// Stand-in for the Facebook SDK for Unity (FB, FBResult, the Facebook delegates, Facebook.MiniJSON).
// Nobody signs in here: calls are logged and answered "not signed in". Not the SDK itself.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON
{
	/// <summary>MiniJSON's reader on System.Text.Json: objects as Dictionary&lt;string, object&gt;,
	/// arrays as List&lt;object&gt;, integers as long, other numbers as double; bad text gives null.</summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { using (var doc = JsonDocument.Parse(json)) return Value(doc.RootElement); }
			catch (JsonException) { return null; }
		}
		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var d = new Dictionary<string, object>();
					foreach (var p in e.EnumerateObject()) d[p.Name] = Value(p.Value);
					return d;
				case JsonValueKind.Array:
					var l = new List<object>();
					foreach (var v in e.EnumerateArray()) l.Add(Value(v));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long n) ? n : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

public class FBResult
{
	public string Error = "not signed in";
}

public static class FB
{
	/// <summary>
	/// AppId is always empty and IsLoggedIn always false here; the SDK gives the configured app id
	/// and the live session state.
	/// </summary>
	public static string AppId { get { return ""; } }
	public static bool IsLoggedIn { get { return false; } }

	public static void Init(Facebook.InitDelegate onInitComplete)
	{
		Debug.Log("FB.Init");
		if (onInitComplete != null) onInitComplete();
	}
	public static void ActivateApp() { Debug.Log("FB.ActivateApp: sent"); }
	public static void Login(string scope, Facebook.FacebookDelegate callback) { Answer("Login " + scope, callback); }
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
		Facebook.FacebookDelegate callback = null)
	{
		Answer("Feed " + link, callback);
	}
	public static void AppRequest(string message, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", Facebook.FacebookDelegate callback = null)
	{
		Answer("AppRequest " + message, callback);
	}

	/// <summary>
	/// Login, Feed and AppRequest answer at once with this error result and no dialog, where the
	/// SDK answers once its dialog closes.
	/// </summary>
	static void Answer(string call, Facebook.FacebookDelegate callback)
	{
		var result = new FBResult();
		Debug.Log("FB." + call + ": " + result.Error);
		if (callback != null) callback(result);
	}
}
