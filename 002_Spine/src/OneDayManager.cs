/*
 * Detects day changes in two ways: a calendar-day rollover at midnight and a daily 18:00 deadline.
 * LoadOnce must run before Initlize_Once, which compares the loaded values with the current time
 * to set isNextDay and isNextDay_PM6. Play_Once then starts coroutines that keep watching while
 * the game runs. The midnight watch resets dungeon and ticket counts and raises a day-change
 * event. The 18:00 watch calls PvpData.SetTicketFull, which moves mLastConnectedDay_PM6 to the
 * next day's 18:00.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneDayManager : MonoBehaviour {

    public static OneDayManager ins { get; private set; }

    public bool isNextDay { get; private set; }
    public bool isNextDay_PM6 { get; private set; }
    DateTime mLastConnectedDay;
    const string KEY_LAST_CONNECTED_DAY = "LOCALPLAYER_LAST_CONNECTED_DAY";

    /// <summary>
    /// Holds the next 18:00 moment at which PvP tickets refill; PvpData.SetTicketFull writes it.
    /// </summary>
    public DateTime mLastConnectedDay_PM6;
    const string KEY_LAST_CONNECTED_DAY_PM6 = "KEY_LAST_CONNECTED_DAY_PM6_04";

    public static OneDayManager Create() {
        if ( ins == null ) {

            var go = new GameObject( "OneDayManager" );
            DontDestroyOnLoad( go );

            ins = go.AddComponent<OneDayManager>();
        }

        return ins;
    }

    private void OnDestroy() {
        if ( ins == this ) ins = null;
    }

    bool mInitlized;
    public void Initlize_Once() {
        if ( mInitlized ) return;
        mInitlized = true;

        if ( PRealDate.Time.DayOfYear !=
            mLastConnectedDay.DayOfYear ) {
            isNextDay = true;
        }
        else {
            isNextDay = false;
        }

        // True once the current time has reached the stored 18:00 deadline.
        if ( ( PRealDate.Time - mLastConnectedDay_PM6 ).TotalHours >= 0 ) {
            isNextDay_PM6 = true;
        }
        else {
            isNextDay_PM6 = false;
        }

    }


    public void Save( PSaveKit _kit ) {

        // Stores the current time, not mLastConnectedDay.
        _kit.SetObject( KEY_LAST_CONNECTED_DAY, PRealDate.Time);
    }
    public void Save_PM6() {

        SaveManager.ins.data.SetObject( KEY_LAST_CONNECTED_DAY_PM6, mLastConnectedDay_PM6 );
    }

    bool mLoaded;
    public void LoadOnce( PSaveKit _kit ) {
        if ( mLoaded ) return;
        mLoaded = true;

        mLastConnectedDay = _kit.GetObject( KEY_LAST_CONNECTED_DAY, PRealDate.Time );
        mLastConnectedDay_PM6 = _kit.GetObject( KEY_LAST_CONNECTED_DAY_PM6, new DateTime( 2018, 10, 10, 18, 0, 0 ) );
    }

    System.TimeSpan mSpanOneDay = System.TimeSpan.FromDays( 1 );
    /// <summary>
    /// Seconds left until midnight; for example, at 18:00 the span is 6 hours, which is 21600
    /// seconds.
    /// </summary>
    public float remainSecOfDay {
        get {
            return (float)( mSpanOneDay - PRealDate.Time.TimeOfDay ).TotalSeconds;

        }
    }

    bool mPlayed;
    public void Play_Once() {
        if ( mPlayed ) return;
        mPlayed = true;

        StartCoroutine( DayCounterRoutine() );

        StartCoroutine( DayCounterRoutine_PM6() );
    }

    IEnumerator DayCounterRoutine_PM6() {
        while ( true ) {

            yield return new WaitForSecondsRealtime( 60 );

            var _span = PRealDate.Time - mLastConnectedDay_PM6;
            if ( _span.TotalHours >= 0 ) {
                PvpData.SetTicketFull();
            }
        }
    }

    IEnumerator DayCounterRoutine() {
        while ( true ) {

            // Sleeps until about midnight, then polls every second until the day of year differs,
            // so a timer that fires slightly early does not trigger the reset.
            yield return new WaitForSecondsRealtime( remainSecOfDay );
            
            while ( mLastConnectedDay.DayOfYear == PRealDate.Time.DayOfYear ) {
                yield return new WaitForSecondsRealtime( 1 );
            }

            TicketManager.ins.SetDungeonIntoCountByJem_Zero();
            TicketManager.ins.SetTicketFull();
            mLastConnectedDay = PRealDate.Time;

            GameEvent.ins.EventChangedDay();
        }
    }

}
