/*
 * Regenerates PvP tickets at one per hour of real time while PvpData reports that the tickets are
 * not full, and saves the time of the last gain. Load restores that time. Initlize grants the
 * hours that passed while the game was closed, and a coroutine then counts down the next hour,
 * updating UiPvpTicketRefill every second and adding one ticket when it is due.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class PvpTicketRefillBot : MonoBehaviour
{
    public static PvpTicketRefillBot ins { get; private set; }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    private const string KEY_LAST_GAIN_TIME = "key_ptptTicket_dkeidke";

    State mState;

    /// <summary>
    /// One hour in seconds.
    /// </summary>
    const float REFILL_TIME = 3600f;
    /// <summary>
    /// Holds the default DateTime until Load or SetLastGainTime sets it.
    /// </summary>
    DateTime mLastGainTime = new DateTime();

    enum State
    {
        Stop,
        Refill,
    }

    public void Load(PSaveKit _kit)
    {
        // A missing key restarts the hour from the current time.
        var lastGainTime = _kit.GetString(KEY_LAST_GAIN_TIME, string.Empty);
        if(lastGainTime == string.Empty)
        {
            SetLastGainTime();
        }
        else
        {
            // Stored with DateTime.ToString in the current culture; read back with the current
            // culture, then the invariant culture, else the hour starts counting from now.
            if (!DateTime.TryParse(lastGainTime, out mLastGainTime)
                && !DateTime.TryParse(lastGainTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out mLastGainTime))
            {
                SetLastGainTime();
            }
        }

    }

    public void Initlize()
    {
        if (PvpData.isFullTicket()) return;

        // Example: with the last gain 3.5 h ago and room for tickets, one ticket is granted, then
        // the time moves forward 1 h at a time, granting at 2.5 h and 1.5 h and stopping at 0.5 h.
        // That gives three tickets, and the next one comes in 30 minutes.
        if (GainAble())
        {
            PvpData.PlusTicket_NoStartRefillBot(1);

            while (true)
            {
                if(!PvpData.isFullTicket())
                {
                    mLastGainTime = mLastGainTime.AddSeconds(REFILL_TIME);
                    if(GainAble())
                    {
                        PvpData.PlusTicket_NoStartRefillBot(1);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // Stops once full, without moving the time forward again.
                    break;
                }
            }
        }

        if (!PvpData.isFullTicket())
        {
            Start_Refill();
        }
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetString(KEY_LAST_GAIN_TIME, mLastGainTime.ToString());
    }

    /// <summary>
    /// Starts a fresh hour from now, unless tickets are full or a countdown is already running, in
    /// which case that countdown is kept.
    /// </summary>
    public void TryRefillStart()
    {
        if (PvpData.isFullTicket()) return;

        if (mState == State.Refill) return;

        SetLastGainTime();

        Start_Refill();
    }

    void Start_Refill()
    {
        if (mState == State.Refill) return;

        mState = State.Refill;

        StartCoroutine(TicketRefillRoutine());
    }

    IEnumerator TicketRefillRoutine()
    {
        UiPvpTicketRefill.ins.BringIn();

        UiUpdate();

        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);

            UiUpdate();

            if (GainAble())
            {
                // The state returns to Stop before the ticket is added. mLastGainTime is not moved
                // here, so a later TryRefillStart sets the new start time.
                StopRefill();
                PvpData.PlusTicket(1);
                yield break;
            }

        }
    }


    void SetLastGainTime()
    {
        mLastGainTime = PRealDate.Time;
    }

    void StopRefill()
    {
        if (mState == State.Refill)
        {
            UiPvpTicketRefill.ins.DissMiss();
            StopAllCoroutines();
            mState = State.Stop;
        }
    }


    void UiUpdate()
    {
        // Seconds until the next ticket. The value is negative once the ticket is due.
        UiPvpTicketRefill.ins.UpdateDisplay((mLastGainTime.AddSeconds(REFILL_TIME) - PRealDate.Time).TotalSeconds);
    }

    bool GainAble()
    {
        return PRealDate.Time >= mLastGainTime.AddSeconds(REFILL_TIME);

    }
}
