// Replacement for the ZKWCryptoPlayerPrefs library: the same calls, kept in PlayerPrefs unencrypted.
using UnityEngine;

namespace ZKWCryptoPlayerPrefs {
public static class CPlayerPrefs {
  public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
  public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
  public static bool GetBool(string key, bool defaultValue) => GetInt(key, defaultValue ? 1 : 0) == 1;
  public static void SetBool(string key, bool value) => SetInt(key, value ? 1 : 0);
}
}
