/*
 * Keeps the login choice in PlayerPrefs: reads fall back to NONE and an empty string, and each
 * setter saves at once so the choice survives a restart.
 */
using UnityEngine;

public class LoginHelper
{
    private const string KEY_LOGIN_MODE = "key_login_mode";
    private const string KEY_GUEST_ID = "key_guest_id";

    public static LoginMode Mode
    {
        get { return (LoginMode)PlayerPrefs.GetInt(KEY_LOGIN_MODE, (int)LoginMode.NONE); }
    }

    public static string guestID
    {
        get { return PlayerPrefs.GetString(KEY_GUEST_ID, string.Empty); }
    }

    public static bool isGuest
    {
        get { return Mode == LoginMode.GUEST; }
    }

    public static void SetModeGoogle()
    {
        // Switching to Google leaves the old guest id stored, so guestID still returns it
        // afterwards.
        PlayerPrefs.SetInt(KEY_LOGIN_MODE, (int)LoginMode.GOOGLE_PLAY);
        PlayerPrefs.Save();
    }

    public static void SetModeGuest(string _loginId)
    {
        PlayerPrefs.SetString(KEY_GUEST_ID, _loginId);
        PlayerPrefs.SetInt(KEY_LOGIN_MODE, (int)LoginMode.GUEST);
        PlayerPrefs.Save();
    }
}
