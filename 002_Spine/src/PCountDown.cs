/*
 * Runs a wall-clock countdown against PRealDate and raises onStart and onEnd around it, with its
 * state held in an added PFSM. CountDown starts or extends the timer, and a coroutine checks once
 * per second whether the end time has passed. OnApplicationPause pauses on suspend and restarts
 * from mRemainTime on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PCountDown : MonoBehaviour
{
	PFSM fsm;
	
	public event Action onStart = delegate { };
	public event Action onEnd = delegate { };
	
	float mRemainTime;
	DateTime mEndTime;

	private void Awake()
	{
		fsm = gameObject.AddComponent< PFSM>();
	}

	/// <summary>
	/// Adds a new component on every call, so two calls on one object give two separate countdowns.
	/// </summary>
	public static PCountDown Get( GameObject _go)
	{
		PCountDown com = _go.AddComponent< PCountDown>();
		return com;
	}
	
	public bool isCountDown { get { return fsm.currentState == EState.COUNT_DOWN; } }
	public bool isStop { get { return fsm.currentState == EState.STOP || fsm.currentState == EState.NULL; } }

	public void CountDown( float _time)
	{
		// While running, the time extends the end time, so 10 s left plus 5 gives 15; otherwise a
		// fresh countdown of _time starts.
		if( isCountDown)
			PlusEndTime(_time);
		else
			In_CountDown( _time);
	}

	void In_CountDown( float _time)
	{
		if( fsm.currentState != EState.COUNT_DOWN)
		{
			// Out_CountDown is passed as this state's callback; it records the remaining time and
			// stops the checking coroutine.
			fsm.ChangeState( EState.COUNT_DOWN, Out_CountDown);

			mRemainTime = _time;
			SetEndTime( mRemainTime);
			StartCoroutine( Co_CountDown());
		}
	}

	public void In_Pause()
	{
		if( fsm.currentState == EState.COUNT_DOWN)
		{
			fsm.ChangeState( EState.PAUSE, null);
		}
	}

	IEnumerator Co_CountDown()
	{
		onStart();
		while( true)
		{
			// 카운트 다운을 1초 마다 체크
			yield return new WaitForSecondsRealtime( 1);

			// Because of the one-second poll, onEnd can fire up to about a second after the end
			// time.
			if( IsTimeOver())
			{
				SetRemainTimeZero();
				In_Stop();
				yield break;
			}
		}
	}

	void In_Stop()
	{
		if( fsm.currentState == EState.COUNT_DOWN)
		{
			fsm.ChangeState( EState.STOP, null);
			onEnd();
		}
	}

	// 멈추지 않고 , 남은 시간 갱신없이 끝났는지 체크.
	bool IsTimeOver()
	{
		return mEndTime < PRealDate.Time;
	}

	void SetRemainTimeZero()
	{
		mRemainTime = 0;
	}

	void RecordRemainTime()
	{
		// Clamped at 0, so an end time that passed during a pause resumes with 0 and ends at the
		// next poll.
		mRemainTime = Mathf.Max(0.0f, (float)( mEndTime - PRealDate.Time).TotalSeconds);
	}

	
	void Out_CountDown()
	{
		RecordRemainTime();
		StopAllCoroutines();
	}
	
   
   	public void PlusEndTime(float _time)
	   {
		   mEndTime = mEndTime.AddSeconds((double)_time);
	   }
   	
   	public void SetEndTime(float _time)
	   {
		   mEndTime = PRealDate.Time.AddSeconds((double) _time);
	   }

	public bool isPause { get { return fsm.currentState == EState.PAUSE; } }
	
	private void OnApplicationPause(bool pause)
	{
		if( pause)
		{
			if( isCountDown)
				In_Pause();
		}
		else
		{
			// On resume the end time is rebuilt as the resume moment plus mRemainTime.
			if( isPause)
				In_CountDown( mRemainTime);
		}
	}
	
	public float remainTime
	{
		get { return Mathf.Max(0.0f, (float)(mEndTime - PRealDate.Time).TotalSeconds); }
	}
}
