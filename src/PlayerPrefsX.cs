using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// String arrays kept in PlayerPrefs, each as one JSON array string. A key never set reads as an
/// empty array.
/// </summary>
public static class PlayerPrefsX {

	public static string[] GetStringArray (string key) {
		if (!PlayerPrefs.HasKey (key)) {
			return new string[0];
		}
		return JsonConvert.DeserializeObject<string[]> (PlayerPrefs.GetString (key));
	}

	public static bool SetStringArray (string key, string[] stringArray) {
		PlayerPrefs.SetString (key, JsonConvert.SerializeObject (stringArray));
		return true;
	}
}
