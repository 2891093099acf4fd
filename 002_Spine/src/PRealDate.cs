/*
 * Tracks server time by storing it minus the seconds since startup, then adding
 * realtimeSinceStartup back on each read. Before SetTimeFromServer runs, Time falls back to the
 * local clock.
 */
using System;
using UnityEngine;

public class PRealDate
{
    static DateTime mServerTime;

    static bool _isTrying { get; set; } = false;

    public static bool IsReady { get; private set; } = false;

    public static DateTime Time
    {
        get
        {
            if (IsReady == false) return System.DateTime.Now;

            return mServerTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup);
        }
    }

    public static string ToYYMMDD()
    {
        return "" + Time.Year + Time.Month.ToString("00") + Time.Day.ToString("00");
    }

    static Action<bool> _onFinish;

    static void ReadyResult(bool result)
    {
        if (_onFinish != null) _onFinish(result);
    }

    public static void DebugAddDay(int _day)
    {
        mServerTime = mServerTime.AddDays(_day);
    }

    public static void SetTimeFromServer(string strTime)
    {
        // If the server says 12:00:00 at 30 s since startup, the stored base is 11:59:30, and at
        // 90 s Time reads 12:01:00.
        mServerTime = System.DateTime.Parse(strTime).AddSeconds(-UnityEngine.Time.realtimeSinceStartup);
        IsReady = true;
    }

}
