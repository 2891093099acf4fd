/*
 * Shows a countdown from 180 driven by StageTimeManager. Play subscribes to its time and state
 * events and draws once, each time change redraws, and a STOP state, Stop or OnDestroy
 * unsubscribes.
 */
using UnityEngine;

public class AntDungeonPlayTime : MonoBehaviour
{
	public UILabel targetLabel;

	bool mPlaying;

	public void Play()
	{
		if( !mPlaying )
		{
			mPlaying = true;
			StageTimeManager.ins.onChangedState += OnChangedStageTimeState;
			StageTimeManager.ins.onChangedTime += OnChangedTime;

			UpdateDisplay();
		}
	}

	void OnChangedTime(float _time)
	{
		UpdateDisplay();
	}

	void OnChangedStageTimeState(EState _state) 
	{
		if( _state == EState.STOP )
			Stop();
	}

	public void SetFull()
	{
		//full
		SetTime(0);
	}

	void SetTime(float _v)
	{
		//역으로 표현
		_v = 180 - _v;
		_v = Mathf.Max(_v, 0);
	
		targetLabel.text = PUtil.FloatToMinSec(_v);
	}

	void UpdateDisplay()
	{
		if( mPlaying )
			SetTime( StageTimeManager.ins.processTime );
	}


	public void Stop()
	{
		if( mPlaying )
		{
			mPlaying = false;
			StageTimeManager.ins.onChangedState -= OnChangedStageTimeState;
			StageTimeManager.ins.onChangedTime -= OnChangedTime;
		}
	}

	void OnDestroy()
	{
		Stop();
	}
}
