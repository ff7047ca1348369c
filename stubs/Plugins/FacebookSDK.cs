// Stand-in for the Facebook SDK for Unity (6.x): FB, FBResult, Facebook.FacebookDelegate, Facebook.HttpMethod.
// No Facebook service is reached: Init and Login succeed locally (a local user id and a made-up access token; a test
// may have the player cancel the login, CancelLoginForTest),
// AppRequest answers {"request":"<id>","to":[...]}; Login and API answer with no text, which no caller reads.
// Every call is logged as "FB.<call> ..." through Debug.Log so that a Player user sees it.
using System.Collections.Generic;
using Facebook;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		POST,
	}
}

public class FBResult
{
	internal FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }

	public override string ToString()
	{
		return Text;
	}
}

public static class FB
{
	const string LocalUserId = "100000000000001";

	static bool isInitialized;
	static string userId = "";
	static string accessToken = "";
	static long lastId = 1000000000000000;

	// Test hook: while set, the player cancels the login dialog (no user, no token).
	public static bool CancelLoginForTest;

	public static bool IsLoggedIn { get { return accessToken != ""; } }
	public static string AccessToken { get { return accessToken; } }

	public static void Init(InitDelegate onInitComplete)
	{
		Debug.Log("FB.Init");
		isInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.Login scope=" + scope + (isInitialized ? "" : " (FB.Init not called)"));
		userId = LocalUserId;
		accessToken = "local_" + System.Guid.NewGuid().ToString("N");
		if (CancelLoginForTest)
			userId = accessToken = "";
		// The callback runs before Login returns; in the Facebook SDK it comes later, once the
		// login dialog closes.
		Answer("Login", callback, "");
	}

	public static void Logout()
	{
		Debug.Log("FB.Logout " + userId);
		userId = "";
		accessToken = "";
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.AppRequest message=\"" + message + "\" to=" + (to == null ? "(none)" : string.Join(",", to)));
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["request"] = NewId();
		answer["to"] = new List<object>(to ?? new string[0]);
		Answer("AppRequest", callback, JsonSerializer.Serialize(answer));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Debug.Log("FB.API " + method + " " + query + (formData == null ? "" : " " + JsonSerializer.Serialize(formData)));
		Answer("API", callback, "");
	}

	static string NewId()
	{
		lastId++;
		return lastId.ToString();
	}

	static void Answer(string call, FacebookDelegate callback, string text)
	{
		Debug.Log("FB." + call + " answer " + text);
		if (callback != null)
			callback(new FBResult(text, null));
	}
}
