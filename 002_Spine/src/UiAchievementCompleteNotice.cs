/*
 * Shows a pop-up notice each time AchievementManager reports a completed achievement. The handler
 * stores the id and switches the PFSM state to BRING_IN. It then plays the "notice" animator
 * trigger, refreshes the Leaf_Achievement children for that id, and hides the notice once the clip
 * length has passed in real time. Init must run after AchievementManager.ins exists, because that
 * is when the handler is attached; OnDestroy detaches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiAchievementCompleteNotice : PFSM
{


    public Transform mBody;
    public Animator mAnim;


    /// <summary>
    /// Keeps the completion handler from being attached or detached twice.
    /// </summary>
    bool mActiveEvent;
    private int mLastCompleteId;

    public static UiAchievementCompleteNotice ins { get; private set; }

    protected override void Awake()
    {
        ins = this;

        // The body is switched on here so it shows whenever the root is active, while the root
        // itself starts hidden until a completion arrives.
        mBody.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }


    private void OnDestroy()
    {
        RevEvent();
        if (ins == this)
        {
            ins = null;
        }
    }


    public void Init()
    {
        AddEvent();
    }

    private void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;

            AchievementManager.ins.onCompleteSomeAchievement += OnCompleteSomeAchievement;
        }
    }


    private void RevEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;

            // AchievementManager may already be destroyed when this object is torn down, hence the
            // null check.
            if (AchievementManager.ins != null)
            {
                AchievementManager.ins.onCompleteSomeAchievement -= OnCompleteSomeAchievement;
            }
            
        }
    }

    private void OnCompleteSomeAchievement(int _id)
    {
        mLastCompleteId = _id;

        In_BringIn();
    }


    private void In_BringIn()
    {
        switch (currentState)
        {
            case EState.BRING_IN:
            case EState.DISS_MISS:
            // BRING_IN is accepted as well, so a completion that arrives while the notice is up
            // restarts it with the newer id.
            case EState.NULL:

                // The object has to be active before StartCoroutine, because Unity cannot start
                // coroutines on an inactive object.
                gameObject.SetActive(true);

                ChangeState(EState.BRING_IN, Out_BringIn);
                StartCoroutine(Co_BringIn());
                break;
            default:
                break;
        }
        
    }

    private void In_DissMiss()
    {
        switch (currentState)
        {
            case EState.BRING_IN:

                ChangeState(EState.DISS_MISS, null);
                gameObject.SetActive(false);
                break;


            default:
                break;
        }

    }


    private IEnumerator Co_BringIn()
    {
        mAnim.SetTrigger("notice");

        float _length = PUtil.GetAnimationLength(mAnim, "notice");

        Leaf_Achievement.UpdateAll(transform, mLastCompleteId);

        // A realtime wait, so the notice still closes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(_length);

        In_DissMiss();
    }

    private void Out_BringIn()
    {
        StopAllCoroutines();
    }
}
