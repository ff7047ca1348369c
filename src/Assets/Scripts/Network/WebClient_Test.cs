/*
 * Test behaviour that fires one item-send protocol request on start and has a coroutine that reads
 * test.txt from StreamingAssets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebClient_Test : MonoBehaviour
{
	void Start ()
	{
		Protocol_Action_Item_Send.Request("normal", string.Empty);
	}

	void Update ()
	{
	}


	IEnumerator ReadText()
	{
		string filePath = System.IO.Path.Combine (Application.streamingAssetsPath, "test.txt");
		string text = string.Empty;

		// A path containing "://" is a URL, which File cannot open, so it is fetched with WWW
		// instead.
		if (filePath.Contains ("://")) {
			WWW www = new WWW (filePath);
			yield return www;
			text = www.text;
		} else {
			text = System.IO.File.ReadAllText (filePath);
		}
	}
}
