/*
 * Persists the chosen SystemLanguage in PlayerPrefs as an int, defaulting to Korean, and writes
 * PlayerPrefs to disk on every set.
 */
using UnityEngine;

public class LocalLanguage
{
    private const string KEY_LANGUAGE = "key_local_language";

    public static SystemLanguage currentLanguage
    {
        get { return (SystemLanguage)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)SystemLanguage.Korean); }
        set
        {
            PlayerPrefs.SetInt(KEY_LANGUAGE, (int)value);
            PlayerPrefs.Save();
        }
    }
}
