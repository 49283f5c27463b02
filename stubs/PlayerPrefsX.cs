// Stand-in for the PlayerPrefsX array-prefs helper: arrays kept as one comma-separated string under the key
// in PlayerPrefs, so that PlayerPrefs.DeleteKey removes them. A missing key gives an empty array, never null.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s.Length == 0 ? new int[0] : Array.ConvertAll(s.Split(','), int.Parse);
	}

	public static bool SetBoolArray(string key, bool[] values)
	{
		return SetIntArray(key, Array.ConvertAll(values, b => b ? 1 : 0));
	}

	public static bool[] GetBoolArray(string key)
	{
		return Array.ConvertAll(GetIntArray(key), i => i != 0);
	}
}
