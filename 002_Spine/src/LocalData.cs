/*
 * Keeps an id and pw pair in PlayerPrefs, each passed through PEncryptDecrypt.Encrypt on save and
 * Decrypt on load. LoadIdPw must run first; until then both are null and HasLoginID is false.
 * SaveIdPw writes prefs only, leaving the properties unchanged until the next LoadIdPw.
 */
using UnityEngine;

// 로컬에 저장할 정보들
public class LocalData
{
    private const string KEY_ID = "dl3ek3d3kd1o3l"; 
    private const string KEY_PW = "d0zl3dk2zdk1z";

    public static string id { get; private set; }
    public static string pw { get; private set; }

    public static bool HasLoginID() {
        if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(pw))
            return false;

        return true;
    }

    public static void LoadIdPw()
    {
        id = PlayerPrefs.GetString(KEY_ID, string.Empty);

        // A missing key yields the empty default, which skips Decrypt and keeps HasLoginID false.
        if (id.Equals(string.Empty) == false)
            id = PEncryptDecrypt.Decrypt(id);

        pw = PlayerPrefs.GetString(KEY_PW, string.Empty);

        if (pw.Equals(string.Empty) == false)
            pw = PEncryptDecrypt.Decrypt(pw);
    }

    public static void SaveIdPw(string _id, string _pw) {
        PlayerPrefs.SetString(KEY_ID, PEncryptDecrypt.Encrypt(_id));
        PlayerPrefs.SetString(KEY_PW, PEncryptDecrypt.Encrypt(_pw));
    }
}
