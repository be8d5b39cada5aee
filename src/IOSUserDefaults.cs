/*
 * Stores and reads string values by key through Unity PlayerPrefs.
 */
using UnityEngine;

public class IOSUserDefaults {
	public static string ValueForKey(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static void SetValueForKey(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
