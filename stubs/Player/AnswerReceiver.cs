// Stands in for the receivers of the TASTYPOP protocols, which belong to another game and are not in the project
// ("GameStartManager", "PopUp_LevelFailed", "GamePlay_ItemManager"): the host places it on the object that
// receives (`attach NAME AnswerReceiver`); it keeps and logs the parsed answer it is sent.
using System.Linq;
using UnityEngine;

public class AnswerReceiver : MonoBehaviour
{
	public object answer;

	void Protocol_GameStart_Response(TASTYPOP_GameStart data) { Receive("Protocol_GameStart_Response", data); }

	void Response_Protocol_Use_Item(TASTYPOP_Use_Item data) { Receive("Response_Protocol_Use_Item", data); }

	void Receive(string message, object data)
	{
		answer = data;
		string fields = string.Join(" ", data.GetType().GetProperties().Where(p => p.GetValue(data) != null)
			.Select(p => p.Name + "=" + (p.PropertyType == typeof(string) ? p.GetValue(data) : p.PropertyType.Name)));
		Debug.Log(name + " " + message + ": " + fields);
	}
}
