/*
 * Computes an attack bonus that grows with stage play time, gated by a PFSM that Awake adds to the
 * same object. In_Play works only from NULL or STOP: it zeroes the bonus, enters PLAY with
 * Out_Play as the callback, and subscribes to StageTimeManager's time change event. In_Stop leaves
 * PLAY and zeroes the bonus; the time handler ignores ticks outside PLAY.
 */
using UnityEngine;

public class AtkUpByStagePlayTime : MonoBehaviour
{
    public static AtkUpByStagePlayTime ins { get; private set; }

    public PFSM fsmMain;
    const int INCREASE_START_TIME = 180;
    const int INCREASE_TIME = 10;
    const int INCREASE_VALUE = 10;

    public int atkUp;

    void Awake()
    {
        ins = this;
        fsmMain = gameObject.AddComponent<PFSM>();
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    void OnChangedStageTime(float _time)
    {
        if (fsmMain.currentState == EState.PLAY)
        {
            //3분정도 버틴다음부터 10초마다 올라감
            if (_time >= INCREASE_START_TIME)
            {
                // The extra INCREASE_TIME and the integer division make the bonus step every 10 s:
                // at 180 s it is (0+10)/10*10 = 10; at 195 s it is (15+10)/10*10 = 20.
                atkUp = Mathf.Max(0, (int)(_time - INCREASE_START_TIME)) + INCREASE_TIME;
                atkUp = atkUp / INCREASE_TIME * INCREASE_VALUE;
            }
            //3분정도 버티기 전까진 0%
            else
            {
                atkUp = 0;
            }
        }
    }

    public void In_Play()
    {
        // Only NULL or STOP enter PLAY, so calling In_Play again while already playing does not
        // add a second subscription.
        switch (fsmMain.currentState)
        {
            case EState.NULL:
            case EState.STOP:
                atkUp = 0;
                // Out_Play, handed over with the PLAY state, is the only code that removes the
                // handler added below.
                fsmMain.ChangeState(EState.PLAY, Out_Play);

                StageTimeManager.ins.onChangedTime += OnChangedStageTime;
                break;
        }
    }
    public void In_Stop()
    {
        switch (fsmMain.currentState)
        {
            case EState.PLAY:
                fsmMain.ChangeState(EState.STOP);
                atkUp = 0;
                break;
        }
    }    
    void Out_Play()
    {
        // StageTimeManager may already be gone during teardown, so the unsubscribe is skipped when
        // its instance is null.
        if(StageTimeManager.ins!=null)
        {
            StageTimeManager.ins.onChangedTime -= OnChangedStageTime;
        }
    }

    bool IsIncreaseState()
    {
        return (fsmMain.currentState == EState.PLAY);
    }
}
