// Stand-in for the CryptoPlayerPrefs plug-in: the same calls kept in PlayerPrefs, without encryption.
using UnityEngine;

public static class CryptoPlayerPrefs {

	public static int GetInt(string pkey, int pdefaultValue) {
		return PlayerPrefs.GetInt(pkey, pdefaultValue);
	}

	public static void SetInt(string pkey, int pvalue) {
		PlayerPrefs.SetInt(pkey, pvalue);
	}

	public static string GetString(string pkey, string pdefaultValue) {
		return PlayerPrefs.GetString(pkey, pdefaultValue);
	}

	public static void SetString(string pkey, string pvalue) {
		PlayerPrefs.SetString(pkey, pvalue);
	}

	public static bool HasKey(string pkey) {
		return PlayerPrefs.HasKey(pkey);
	}
}
