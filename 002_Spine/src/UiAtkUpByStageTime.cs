/*
 * Banner that shows the elapsed stage time and the current attack bonus while
 * AtkUpByStagePlayTime.ins.atkUp is above zero. StageTimeManager's time-change event opens it from
 * the NULL or DISS_MISS state. While the banner is shown, a coroutine refreshes the labels every
 * second and starts the close once atkUp reaches 0. Closing plays the "stop" clip and hides the
 * object only after that clip finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiAtkUpByStageTime : PFSM
{

    Transform mBody;

    AnimationUnscaleTime mAnim;

    [Header("Link")]
    public UILabel lbTime;
    public UILabel lbDesc;


    public static UiAtkUpByStageTime ins { get; private set; }

    protected override void Awake()
    {
        base.Awake();

        ins = this;

        mBody = transform.Find("Body");

        mAnim = mBody.GetComponent<AnimationUnscaleTime>();

        mBody.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (StageTimeManager.ins != null)
        {
            // Removing a handler that was never added does nothing for C# events, so this runs
            // without checking whether Init subscribed.
            StageTimeManager.ins.onChangedTime -= OnChangedStageTime;
        }

        if (ins == this)
        {
            ins = null;
        }


        
    }

    public void Init()
    {
        // Subscribes only in the NULL state, before the banner has ever been opened.
        if (currentState == EState.NULL)
        {
            StageTimeManager.ins.onChangedTime += OnChangedStageTime;
        }
    }

    private void OnChangedStageTime(float _time)
    {
        if(currentState == EState.NULL || currentState == EState.DISS_MISS)
        {
            if(AtkUpByStagePlayTime.ins.atkUp > 0)
            {
                In_BringIn();
            }
        }
    }

    private void In_BringIn()
    {
        if (currentState == EState.NULL || currentState == EState.DISS_MISS)
        {
            ChangeState(EState.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);
            UpdateDisplay();
            mAnim.Play("play");
            StartCoroutine(Routine_BringIn());
        }
        else
        {

        }
    }

    private void In_DissMiss()
    {
        if (currentState == EState.BRING_IN)
        {
            ChangeState(EState.DISS_MISS, StopAllCoroutines);
            mAnim.Play("stop");
            StartCoroutine(Routine_DelayInActive());
        }
        else
        {

        }
    }

    IEnumerator Routine_BringIn()
    {

        while (true)
        {
            // WaitForSeconds uses scaled time, so refreshes pause while Time.timeScale is zero.
            yield return new WaitForSeconds(1f);

            if (AtkUpByStagePlayTime.ins.atkUp == 0)
            {
                In_DissMiss();
                // The break ends this loop right after the close starts.
                break;
            }
            UpdateDisplay();
        }

    }


    IEnumerator Routine_DelayInActive()
    {
        // Checks every frame so the object stays active until the "stop" clip has finished
        // playing.
        while (mAnim.isPlaying == true)
        {
            yield return null;
        }

        gameObject.SetActive(false);
    }

    void UpdateDisplay()
    {
        lbTime.text = PUtil.FloatToMinSec(StageTimeManager.ins.processTime);
        lbDesc.text = string.Format(DicMsg.ToMsg(Msg.ATK_PLUS_X), AtkUpByStagePlayTime.ins.atkUp);
        
    }

}
