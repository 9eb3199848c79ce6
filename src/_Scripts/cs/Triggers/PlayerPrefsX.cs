/*
 * Stores booleans in PlayerPrefs as the ints 1 or 0.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPrefsX : MonoBehaviour
{
	public static void SetBool(string name, bool value)
	{
		if (value)
			PlayerPrefs.SetInt(name, 1);
		else
			PlayerPrefs.SetInt(name, 0);
	}

	public static bool GetBool(string name)
	{
		// Only a stored 1 reads as true; a missing key reads as 0, so false.
		if (PlayerPrefs.GetInt(name) == 1)
			return true;
		else
			return false;
	}

	public static bool GetBool(string name, bool @default)
	{
		if (!PlayerPrefs.HasKey(name))
			return @default;

		return GetBool(name);
	}
}
