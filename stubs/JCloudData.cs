// Stand-in for the JCloudData cloud key-value store plug-in: its values live in the same store
// as PlayerPrefs, so the store code and the screens see one value. Nothing is sent anywhere.
using UnityEngine;

public static class JCloudData
{
	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static void Save ()
	{
		PlayerPrefs.Save ();
	}

	public static void DeleteAll ()
	{
		PlayerPrefs.DeleteAll ();
	}
}
