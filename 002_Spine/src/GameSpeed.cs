/*
 * Manages timed 2x and 3x game speeds, keeping each speed's remaining seconds in mRemainTime and
 * applying the current speed to Time.timeScale. A PFSM switches between spend-time, paused and
 * normal states. Entering spend-time sets the speed, fixes a wall-clock end time and starts a
 * one-second poll that drops back to normal mode on expiry. Stop and Resume let any number of
 * owners freeze time. Load seeds all three speed keys and Initlize creates the FSM, both before
 * use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class GameSpeed : MonoBehaviour {
    private const float        GAME_SPEED_1   = 1f;
    private const float        GAME_SPEED_2   = 2f;
    private const float        GAME_SPEED_3   = 3f;
    /// <summary>
    /// Save keys; changing either one loses values saved under the old key.
    /// </summary>
    private const string       KEY_LAST_SPEED = "key_gs_iek4op2";
    private const string       KEY_REMAIN_TIMES = "key_gs_toei03";
    private       PFSM         fsm;
    /// <summary>
    /// The wall-clock moment the running boost expires, meaningful only while in the spend-time
    /// state.
    /// </summary>
    private       DateTime     mEndTime;

    private       float        mSpeed = GAME_SPEED_1;
    public        event Action onChanged = () => {};
    public        event Action onChangedTime = () => {};
    private       List<GameObject>            mAllOnwer     = new List<GameObject>();
    private       Dictionary<float, float>    mRemainTime   = new Dictionary<float, float>();
    public        float        gameSpeed  { get { return mSpeed; } }
    public        float        remainTime { get { return (float)(mEndTime - PRealDate.Time).TotalSeconds; } }

    public
    void
    Save( PSaveKit _kit )
    {
        // A save taken mid-boost first folds the running countdown into the dictionary, so the
        // stored balance is current rather than the value from when the boost began.
        if ( isSpendTime )
        {
            RecordRemainTime();
        }

        _kit.SetFloat ( KEY_LAST_SPEED      , mSpeed );
        _kit.SetObject( KEY_REMAIN_TIMES, mRemainTime );
    }

    public
    void
    Load( PSaveKit _kit  )
    {
        mSpeed   = _kit.GetFloat(KEY_LAST_SPEED, GAME_SPEED_1);
        mRemainTime = _kit.GetObject<Dictionary<float, float>>(KEY_REMAIN_TIMES, new Dictionary<float, float>());

        // Missing keys are seeded with 0 because HasTime, HasSpeedUpItem and GetCurrentRemainTime
        // use the dictionary indexer, which throws on an absent key.
        if ( mRemainTime.ContainsKey( GAME_SPEED_1 ) == false )
        {
            mRemainTime.Add( GAME_SPEED_1, 0 );
        }

        if ( mRemainTime.ContainsKey( GAME_SPEED_2 ) == false )
        {
            mRemainTime.Add( GAME_SPEED_2, 0 );
        }

        if ( mRemainTime.ContainsKey( GAME_SPEED_3 ) == false )
        {
            mRemainTime.Add( GAME_SPEED_3, 0 );
        }
    }

    public
    void
    Initlize()
    {
        fsm = gameObject.AddComponent<PFSM>();
        // Resumes the loaded speed: a saved 2 or 3 restarts its countdown, while speed 1 leaves
        // the FSM without a state.
        ChangeStateAuto();
    }

    private
    void
    ChangeStateAuto()
    {
        In_SpendTime( mSpeed );
    }

    public
    static
    GameSpeed   ins { get; private set; }

    public
    float
    displaySpeed
    {
        get
        {
            if ( mSpeed == GAME_SPEED_1 )
                return 1;
            else if ( mSpeed == GAME_SPEED_2 )
                return 2;
            else 
                return 3;
        }
    }

    public
    static
    void
    Create()
    {
        if ( ins == null )
        {
            GameObject go = new GameObject( "GameSpeed" );
            ins = go.AddComponent<GameSpeed>();
        }
    }

    void
    OnDestroy()
    {
        // Destroying the manager always restores a time scale of 1 and moves the FSM to NULL.
        Time.timeScale = 1;
        if ( fsm != null )
        {
            fsm.ChangeState( EState.NULL, null );
        }

        if ( ins == this )
        {
            ins = null;
        }
    }

    public
    void
    ChangeSpeedToggle()
    {
        // Cycles 1 to 2 to 3 to 1, skipping any speed without remaining time. At speed 1 with only
        // 3x time left it goes straight to 3; with neither, nothing changes.
        if ( mSpeed == GAME_SPEED_1 )
        {
            if ( HasTime( GAME_SPEED_2 ) )
            {
                In_SpendTime( GAME_SPEED_2 );
            }
            else if ( HasTime( GAME_SPEED_3 ) )
            {
                In_SpendTime( GAME_SPEED_3 );
            }
        }
        else if ( mSpeed == GAME_SPEED_2 )
        {
            if ( HasTime( GAME_SPEED_3 ) )
            {
                In_SpendTime( GAME_SPEED_3 );
            }
            else
            {
                In_NormalMode();
            }
        }
        else if ( mSpeed == GAME_SPEED_3 )
        {
            In_NormalMode();
        }
    }

    private
    void
    SetSpeed(float _speed)
    {
        mSpeed = _speed; 
        // While any owner holds time stopped, the new speed is only stored, and Resume applies it
        // when the last owner leaves.
        if ( mAllOnwer.Count == 0 )
        {
            Time.timeScale = mSpeed;
        }
    }

    public
    void
    Stop( GameObject _onwer )
    {
        // Owners behave as a set, so stopping twice with the same object needs only one Resume.
        if ( mAllOnwer.Contains( _onwer ) == false )
            mAllOnwer.Add( _onwer );

        if ( mAllOnwer.Count > 0 )
        {
            Time.timeScale = 0;
        }
    }

    public
    void
    Resume( GameObject _onwer )
    {
        // Resume from an owner that never stopped is ignored, so it cannot restart time held by
        // others.
        if ( mAllOnwer.Contains( _onwer ) == true )
        {
            mAllOnwer.Remove(_onwer);
            if ( mAllOnwer.Count == 0 )
            {
                Time.timeScale = mSpeed;
            }
        }  
    }

    public
    bool
    HasSpeedUpItem()
    {
        if ( mRemainTime[GAME_SPEED_2] > 0 )
        {
            return true;
        }

        if ( mRemainTime[GAME_SPEED_3] > 0 )
        {
            return true;
        }

        return false;
    }

    public
    bool
    IsGameSpeedOne()
    {
        return gameSpeed==GAME_SPEED_1;
    }

    private
    float
    ItemToSpeed( ItemType _type  )
    {
        switch( _type )
        {
        case ItemType.GameSpeed: return GAME_SPEED_2;
        case ItemType.GameSpeed3: return GAME_SPEED_3;
        default: return GAME_SPEED_1;
        }
    }

    public
    void
    AddItem( ItemType _type, float _time )
    {
        float key = ItemToSpeed( _type );

        // Items are measured in minutes and stored in seconds, so a time of 5 adds 300. At speed 1
        // the bought speed starts at once.
        if ( IsGameSpeedOne() )
        {
            mRemainTime[key] += _time * 60;
            In_SpendTime(key);
        }
        else if ( mSpeed == key )
        {
            // When topping up the running speed, the live balance is recorded first, then the end
            // time is moved out by the new total. For example, 100 s left plus 5 minutes gives an
            // end 400 s from now.
            RecordRemainTime();
            mRemainTime[key] += _time * 60;
            mEndTime = PRealDate.Time.AddSeconds(mRemainTime[key]);
        }
        else
        {
            // Time bought for a speed other than the running one is only banked for later.
            mRemainTime[key] += _time * 60;
        }

    }

    private
    void
    In_SpendTimePause()
    {
        if ( fsm.currentState == EState.GAMESPEED_SPEND_TIME )
        {
            fsm.ChangeState( EState.GAMESPEED_SPEND_TIME_PAUSE, null );
        }
    }


    private
    void
    In_SpendTime( float _gameSpeed )
    {
        // Speed 1 has no countdown, so there is no spend-time state to enter.
        if ( _gameSpeed == GAME_SPEED_1 ) 
            return;

        fsm.ChangeState( EState.GAMESPEED_SPEND_TIME, Out_SpendTime );

        switch( fsm.preState )
        {
        case EState.GAMESPEED_SPEND_TIME:
        case EState.GAMESPEED_NORMAL_MODE:
        case EState.GAMESPEED_SPEND_TIME_PAUSE:
        case EState.NULL:
        {
            SetSpeed( _gameSpeed );
            // Stopping coroutines before starting a new poll means a direct switch from 2x to 3x
            // leaves a single Co_SpendTime running.
            StopAllCoroutines();
            // The end time is set from the stored balance each entry, so time spent in the
            // background is not charged: the pause recorded the balance, as the shop boosts do.
            mEndTime = PRealDate.Time.AddSeconds( GetCurrentRemainTime() );

            onChanged();
            StartCoroutine( Co_SpendTime() );
            } break;
        }

    }

    private
    void
    In_NormalMode()
    {
        fsm.ChangeState( EState.GAMESPEED_NORMAL_MODE, null );

        // Entering from spend-time or NULL drops to speed 1 and notifies listeners. Entering from
        // normal mode or from the paused state leaves the speed unchanged.
        switch( fsm.preState )
        {
        case EState.GAMESPEED_SPEND_TIME:
        case EState.NULL:
            {
                SetSpeed(GAME_SPEED_1);
                onChanged();
            } break;
            
        case EState.GAMESPEED_NORMAL_MODE:
            {
            } break;
        }
    }

    private
    void
    SpendTime(float _key, float _time)
    {
        mRemainTime[_key] -= _time;
        onChangedTime();
    }

    //현재 남은 시간 기록..
    private
    void
    RecordRemainTime()
    {
        if ( isSpendTime )
        {
            // The result is clamped at 0, so an end time already passed never stores a negative
            // balance.
            mRemainTime[mSpeed] = Mathf.Max(0,(float)(mEndTime-PRealDate.Time).TotalSeconds);    
        }
    }

    private
    IEnumerator
    Co_SpendTime()
    {
        
        while(true)
        {
            // The wait is in real time, so the countdown follows the wall clock regardless of
            // Time.timeScale, including while time is stopped at 0.
            yield return new WaitForSecondsRealtime(1);
            if ( IsTimeOver( gameSpeed ) )
            {
                // After the wall clock passes mEndTime, the current speed's balance is zeroed and
                // normal mode restores speed 1.
                SetRemainTimeZero( gameSpeed );
                In_NormalMode();
                yield break;
            }
        }
    }

    public
    bool
    HasTime( float _key  )
    {
        if ( mRemainTime[_key] > 0 )
            return true;
        else
            return false;
    }

    public
    float
    GetCurrentRemainTime()
    {
        return mRemainTime[mSpeed];
    }

    private
    void
    SetRemainTimeZero( float _key )
    {
        mRemainTime[_key] = 0;
    }

    private
    bool
    IsTimeOver( float _key )
    {
        return mEndTime < PRealDate.Time;
    }

    //배속모드일때만 한정적.
    private
    void
    Out_SpendTime()
    {
        // Writes the unspent seconds back to the dictionary and stops the countdown poll.
        RecordRemainTime();
        StopAllCoroutines();
    }

    private
    bool
    isSpendTime
    {
        get { return fsm.currentState == EState.GAMESPEED_SPEND_TIME; }
    }

    private
    void
    OnApplicationPause(bool pause) 
    {
        // Backgrounding moves an active boost to the paused state. On return, ChangeStateAuto
        // re-enters spend-time with an end time rebuilt from the stored balance.
        if ( pause )
        {
            if (isSpendTime )
            {
                In_SpendTimePause();
            }
        }
        else
        {
            ChangeStateAuto();
        }
    }

    public
    bool
    HasItemGameSpeed3()
    {
        return HasTime( GAME_SPEED_3 );
    }
}
