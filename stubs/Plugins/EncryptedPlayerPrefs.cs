// Stand-in for EncryptedPlayerPrefs (a PlayerPrefs wrapper that encrypts values with the keys the game gives it).
// Values are kept plain in UnityEngine.PlayerPrefs; the keys are only stored.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
}
