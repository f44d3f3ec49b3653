/*
 * Stores the language code in PlayerPrefs under "language". Reads give "loc_en" until a code is
 * set, IsLanguageConfigured tells a stored value from that default, and ResetLanguage deletes it.
 */
using UnityEngine;

public static class GameOptions
{
    public static string GetLanguage()
    {
        return PlayerPrefs.GetString("language", "loc_en");
    }

    public static void SetLanguage(string strLang)
    {
        PlayerPrefs.SetString("language", strLang);
    }

    public static bool IsLanguageConfigured()
    {
        return PlayerPrefs.HasKey("language");
    }

    public static void ResetLanguage()
    {
        PlayerPrefs.DeleteKey("language");
    }
}
