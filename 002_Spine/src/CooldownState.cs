/*
 * Tracks a skill's cooldown by pairing a timestamp with a one-shot PGameTimer, switching
 * skillState between Cooldown and Ready and notifying listeners through an ActionNotice. Starting
 * a cooldown kills any running timer first, so only one timer is live at a time. When that timer
 * finishes, its callback clears the field and marks the skill Ready. Awake must run before any
 * state change, because notice is created there.
 */
using UnityEngine;

public class CooldownState : MonoBehaviour {
	public float 			mNextSkillTime;

    private PGameTimer		mGameTimer;

	public 	ESkillState		skillState { get; private set;}
	private	void			SetCooldownState( ESkillState _state )
	{
		// Because of this guard, repeated calls with the same state send no COOLDOWN_CHANGED_STATE
		// event.
		if ( skillState != _state )
		{
			skillState = _state;
			notice.Notify( EAction.COOLDOWN_CHANGED_STATE, this );
		}
	}

	//딜레이 시간 관련 이벤트
	public	ActionNotice	notice { get; private set; }

    //---------------------------------------
    // 이벤트 핸들러
    //---------------------------------------
    private
    void
    Awake()
    {
        notice              = gameObject.AddComponent<ActionNotice>();
    }

    //---------------------------------------
    // Public Functions
    //---------------------------------------
    public
    void
    SetReadyNow()
    {
        if ( mGameTimer != null )
        {
            mGameTimer.Kill();
			mGameTimer = null;
        }

        mNextSkillTime = Time.time;
		SetCooldownState( ESkillState.Ready );
		
    }

    public
    void
    ResetCooldown( float _skillTime )
    {
        SetNextTime(_skillTime);
    }

	public
	void
	SetRemainTime( float _time )
	{
		if ( mGameTimer != null )	mGameTimer.Kill();

        mNextSkillTime = Time.time + _time;
		mGameTimer = PGameTimer.Create( 0, _time, _time, false,  OnFinishedTimer, true );
		SetCooldownState( ESkillState.Cooldown );
	}

	public
    void
    SetNextTime( float _nextTime )
    {

        // The duration stays in mCooldownTime1 after the call. For example, SetNextTime(5) at
        // Time.time 10 gives mNextSkillTime 15 and a Cooldown state.
        mCooldownTime1 = _nextTime;
		if ( mGameTimer != null )	mGameTimer.Kill();

        mNextSkillTime = Time.time+mCooldownTime1;
		mGameTimer = PGameTimer.Create( 0, mCooldownTime1, mCooldownTime1, false,  OnFinishedTimer, true );
		SetCooldownState( ESkillState.Cooldown );
    }

	private
	void
	OnFinishedTimer( int _timerId )
	{
		mGameTimer  = null;
		SetCooldownState( ESkillState.Ready );
	}

    //남은 시간.
    public
    float
    remainTime
    {
        get { return mGameTimer.remainTime; }
    }

    //남은 스킬 사용 횟수
    public
    float
    remainSKillUse
    {
        get { return mGameTimer.remain; }
    }


    public  
    bool
    isReady
    {
        get { return skillState == ESkillState.Ready; }
    }

    public
    float
    mCooldownTime1 = 20;
}
