/*
 * Counts seconds of play in two counters: a lifetime total and one that can be reset to zero on
 * its own. Both live in a single persistent object made by Ready. Load_Once reads both counters
 * from the save kit, Play_Once starts a coroutine that adds one to each every real-time second,
 * and Save writes them back under the same keys. Loading replaces the counters, so it should come
 * before Play_Once.
 */
using System;
using UnityEngine;
using System.Collections;

public class PTotalPlayTime : MonoBehaviour {
    public const string TOTALK_PLAY_TIME_KEY = "TOTALPLAY_TIME2";
    public const string TOTALK_PLAY_TIME_STEP_REBIRTH_KEY = "TOTALPLAY_TIME_STEP_REBIRTH";

    public static PTotalPlayTime Ins { get; private set; }

    bool mLoaded;
    bool mPlaying;

    double mTotalPlayTime;
    double mPlayTime_stepRebirth;

    public static PTotalPlayTime Ready() {
        if (Ins == null) {
            GameObject go = new GameObject("PTotalPlayTime");
            DontDestroyOnLoad(go);
            Ins = go.AddComponent<PTotalPlayTime>();
        }

        return Ins;
    }

    //
    #region Load
    public void Load_Once(PSaveKit kit) {
        if (mLoaded == true) {
            return;
        }
        mLoaded = true;

        mTotalPlayTime = kit.GetDouble(TOTALK_PLAY_TIME_KEY, 0);
        mPlayTime_stepRebirth = kit.GetDouble(TOTALK_PLAY_TIME_STEP_REBIRTH_KEY, 0);
    }
    #endregion

    //
    #region Play
    public void Play_Once() {
        if (mPlaying == true) {
            return;
        }
        mPlaying = true;

        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine() {
        while (true) {
                // The real-time wait keeps counting while Time.timeScale is zero or slowed.
                yield return new WaitForSecondsRealtime(1);

                ++mTotalPlayTime;
                ++mPlayTime_stepRebirth;
        }
    }
    #endregion

    //
    #region Save
    public void Save(PSaveKit kit) {
        kit.SetDouble(TOTALK_PLAY_TIME_KEY, mTotalPlayTime);
        kit.SetDouble(TOTALK_PLAY_TIME_STEP_REBIRTH_KEY, mPlayTime_stepRebirth);
    }
    #endregion

    //
    public void Playtime_StepRebirth_Zero() {
        mPlayTime_stepRebirth = 0;
    }

    public double playTime_stepRebirth {
        get {
            return mPlayTime_stepRebirth;
        }
    }

    public double totalPlayTime {
        get { return mTotalPlayTime; }
    }

    public TimeSpan TotalPlaytime {
        get {
            // The counters hold whole seconds, so 3725 becomes 1 h 2 min 5 s.
            return System.TimeSpan.FromSeconds(mTotalPlayTime);
        }
    }
}
