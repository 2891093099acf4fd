/*
 * Restarts a real-time timer for each stored training end time and, when that time passes, shows
 * the new mark on the piece button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrainingManager : MonoBehaviour {
	#region Init
	public static TrainingManager ins { get; private set; }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if(ins == this)
        {
            ins = null;
        }
       StopAllCoroutines();
    }

    #endregion
    public void OnEvent()
    {
        UiBtnPiece.ins.ShowNewMark();

    }

	public void TimerRoutine(){
		// Stopping first keeps repeated calls from leaving two timers per entry.
		StopAllCoroutines();
		
		foreach(KeyValuePair<int, DateTime> a in DataManager.ins.dic_training_list){
			StartCoroutine( Co_TrainingTimer(a.Value));
		}
	}
	
	IEnumerator Co_TrainingTimer(DateTime _endTime){
		if(System.DateTime.Compare(_endTime, PRealDate.Time) < 0){//이미 완료됨
			OnEvent();
			
			yield break;
		}
		
		TimeSpan _span = _endTime - PRealDate.Time;
		// A real-time wait ignores time scale, so an end time 90 seconds ahead fires after 90 real
		// seconds.
		yield return new WaitForSecondsRealtime( (float)_span.TotalSeconds);
		
		OnEvent();        
	}
}
