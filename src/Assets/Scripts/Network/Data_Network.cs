using System.Collections.Generic;

// One WebClient request, kept for the reconnect.
public class Data_Network
{
	public string ApiURL;
	/// <summary>
	/// These are kept so Click_Reconnect can resend the same request.
	/// </summary>
	public Dictionary<string, string> PostData;
	public WebClient.ResponseDelegate CallResponseDelegate;
	public string ProgressGameObjectName;
	public string ProgressMethodName;
	public int Error; // 0 ok, 1 failed, 2 failed and already reported
}
