/*
 * Holds one LocalSaveCautionState in PlayerPrefs. The first read of state loads the stored int, or
 * 0 if absent, and caches it. Later reads use the cache, and each write updates both.
 */
using UnityEngine;

// 저장시 주의사항
public class KitLocalSaveCaution {
    private static bool mLoadFromDisk = false;
    private static LocalSaveCautionState mState;

    private const string KEY_CAUTION_STATE = "key_dodlksnmfa";

    public static LocalSaveCautionState state
    {
        get
        {
            if (mLoadFromDisk == false)
            {
                mLoadFromDisk = true;
                mState = (LocalSaveCautionState) PlayerPrefs.GetInt(KEY_CAUTION_STATE, 0);
            }

            return mState;
        }

        set
        {
            mState = value;
            PlayerPrefs.SetInt(KEY_CAUTION_STATE, (int)mState);
        }
    }
}
