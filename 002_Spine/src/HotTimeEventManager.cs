/*
 * Singleton that holds a fixed date window and the list of dates on which an entry was recorded.
 * The list is saved and loaded through PSaveKit under one key. AddData records the current real
 * date at most once per day while inside the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HotTimeEventManager : MonoBehaviour {

    public static HotTimeEventManager ins { get; private set; }

    const string KEY_THANKS_GIVINGDAY_CHECK = "KEY_THANKS_GIVINGDAY_CHECK_10";

    public List<DateTime> event_days;
    public bool _isEventDay;

    /// <summary>
    /// Recomputed on every read from the start and end fields; the result is also cached in the
    /// public _isEventDay.
    /// </summary>
    public bool isEventDay
    {
        get
        {
            if (IxvedexCal.IsInTime(ThanksGive_Day_Start, ThanksGive_Day_End))
            {
                _isEventDay = true;
            }
            else
            {
                _isEventDay = false;
            }
            return _isEventDay;
        }
    }

    public DateTime ThanksGive_Day_Start;
    public DateTime ThanksGive_Day_Shop_Start;
    public DateTime ThanksGive_Day_End;

    void Awake()
    {
        ins = this;

        ThanksGive_Day_Start = new DateTime(2018, 9, 22);
        ThanksGive_Day_Shop_Start = new DateTime(2018, 9, 20);
        ThanksGive_Day_End = new DateTime(2018, 9, 27);
    }

    private void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetObject(KEY_THANKS_GIVINGDAY_CHECK, event_days);

    }

    /// <summary>
    /// Falls back to an empty list when nothing is saved. AddData needs event_days to be non-null,
    /// so Load must run before it.
    /// </summary>
    public void Load(PSaveKit _kit)
    {
        event_days = _kit.GetObject<List<DateTime>>(KEY_THANKS_GIVINGDAY_CHECK, new List<DateTime>());

    }

    public bool AddData()
    {
        if (isEventDay == false)
        {
            return false;
        }

        // Only the day of the month is compared, so any stored entry with the same day number
        // blocks a new one.
        for (int i = 0; i < event_days.Count; i++)
        {
            if (event_days[i].Day == PRealDate.Time.Day)
            {
                return false;
            }
        }

        event_days.Add(PRealDate.Time);

        return true;
    }

}
