/*
 * Sends form POST requests to a server from a coroutine and hands the response text to the
 * caller's callback. Request packs the URL, fields, callback and optional progress target into a
 * Data_Network and starts Post_Request_Coroutine, which times the transfer, checks for errors,
 * optionally gunzips the body and then calls back. A failure goes through ErrorHandling, which
 * keeps the failed Data_Network in dataNetworkForReConnect and opens a refresh popup.
 * Click_Reconnect replays that same request, so it needs a recorded failure first.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zlib;

public class WebClient : MonoBehaviour
{
	public enum State
	{
		None,
		Connecting,
		Finish
	}

	public delegate void ResponseDelegate(string resData);

	public GameObject ReConnectUI;
	public GameObject UI_Loading;
	/// <summary>
	/// Last failed request, kept so Click_Reconnect can resend it with its original callback; null
	/// until the first failure.
	/// </summary>
	Data_Network dataNetworkForReConnect = null;

	void Start ()
	{

	}

	void Update ()
	{
	}

	public void Click_ClosePopUp()
	{
		Application.Quit ();
	}

	public void Click_Reconnect()
	{
		ReConnectUI.SetActive (false);
		// Reset to 0 because the coroutine treats a non-zero Error as already failed and would
		// skip the request.
		dataNetworkForReConnect.Error = 0;
		StartCoroutine ("Post_Request_Coroutine", dataNetworkForReConnect);
	}

	void ErrorHandling(Data_Network dataNetwork)
	{
		dataNetworkForReConnect = dataNetwork;
		Instantiate (Resources.Load ("Popup/Popup_Refresh", typeof(Popup_Refresh)));
	}

	//This method access to server.
	public void Request (string _apiURL, Dictionary<string, string> _postData, ResponseDelegate _callResponseDelegate, string _progressGameObjectName = null, string _progressMethodName = null)
	{
		Data_Network dataNetwork = new Data_Network ();
		dataNetwork.ApiURL = _apiURL;
		dataNetwork.PostData = _postData;
		dataNetwork.CallResponseDelegate = _callResponseDelegate;
		dataNetwork.ProgressGameObjectName = _progressGameObjectName;
		dataNetwork.ProgressMethodName = _progressMethodName;
		dataNetwork.Error = 0;
		StartCoroutine ("Post_Request_Coroutine", dataNetwork);
	}

	/// <summary>
	/// Error works as a state: 0 means fine so far, 1 means failed and not yet reported, and 2
	/// means a timeout that has already been reported. If both progress names are set, the target
	/// gets SendMessage with 1 at the start and 2 after a successful response.
	/// </summary>
	IEnumerator Post_Request_Coroutine (Data_Network dataNetwork)
	{
		if (dataNetwork.ProgressGameObjectName != null && dataNetwork.ProgressMethodName != null) {
			GameObject.Find (dataNetwork.ProgressGameObjectName).SendMessage (dataNetwork.ProgressMethodName, 1);
		}

		WWWForm www_form = new WWWForm ();
		foreach(KeyValuePair<string, string> post_arg in dataNetwork.PostData) {
			www_form.AddField (post_arg.Key, post_arg.Value);

		}

		System.DateTime startTime = DateTime.UtcNow;
		WWW www = new WWW (dataNetwork.ApiURL, www_form);

		//WWW www 타임아웃 =============================================================================================
		while (!www.isDone) {
			yield return null;
			DateTime curTime = System.DateTime.UtcNow;
			// Whole seconds since the request started, rounded down, so 14.9 s counts as 14.
			int diffSecond = (int)((curTime.Ticks - startTime.Ticks) / TimeSpan.TicksPerSecond);

			if (www.uploadProgress != 1.0f && diffSecond >= 15.0f) { //응답시간이 15초가 넘어가면 타임아웃 처리.
				dataNetwork.Error = 1;
				break;
			}

			// Example: an upload that is done at 3 s but a download still running at 20 s trips
			// this check rather than the 15 s one.
			if (www.progress != 1.0f && diffSecond >= 20.0f) { //데이타 다운로드시간 20초가 넘으면 타임아웃 처리.
				dataNetwork.Error = 1;
				break;
			}
		}

		if (dataNetwork.Error == 1) {
			// Moved to 2 so the steps below neither wait on www nor report the same timeout a
			// second time.
			dataNetwork.Error = 2;
			ErrorHandling (dataNetwork);
		}
		//WWW www 타임아웃 =============================================================================================

		if (dataNetwork.Error == 0) {
			// Only reached without a timeout; if the loop already saw the transfer finish, this
			// returns at once.
			yield return www;
		}

		if (www != null) {
			if (www.error != null && dataNetwork.Error == 0) {
				dataNetwork.Error = 1;
			}
		} else if (dataNetwork.Error == 0) {
			dataNetwork.Error = 1;
		}

		if (dataNetwork.Error == 0) {
			string resultData = DecompressData (www);
			if (dataNetwork.ProgressGameObjectName != null && dataNetwork.ProgressMethodName != null) {
				GameObject.Find (dataNetwork.ProgressGameObjectName).SendMessage (dataNetwork.ProgressMethodName, 2);
			}

			dataNetwork.CallResponseDelegate (resultData);

		} else if (dataNetwork.Error == 1) {
			ErrorHandling (dataNetwork);
		}
		else if (dataNetwork.Error == 2) {
		}

		// Runs on every path, including a timeout, so the WWW is released whether or not a
		// response arrived.
		if (www != null) {
			www.Dispose ();
			www = null;
		}	
	}

	string DecompressData (WWW www)
	{
		string resultString = string.Empty;

		if (StaticSet.PacketCompressd) {
			try {
				using (Stream stream = new MemoryStream (www.bytes)) {
					using (StreamReader reader = new StreamReader (new GZipStream (stream, CompressionMode.Decompress), Encoding.UTF8)) {
						resultString = reader.ReadToEnd ();
					}
				}	
			} catch (Exception e) {
				resultString = www.text;
			}
		} else {
			resultString = www.text;
		}

		return resultString;
	}

	//======================================================================
	public static void WriteTextToFile (string path, string text)
	{
		// Creates the file, or overwrites any existing content at path.
		using (System.IO.StreamWriter txt_file = new System.IO.StreamWriter(path))
		{
			txt_file.Write (text);
		}
	}
}
