/*
 * Shows the leader bonus popup for the opposing PvP leader, with the same PFSM toggle as
 * UiLeaderBuffGuide. A second In_BringIn while open closes the popup, and closing plays the close
 * clip in real time before deactivating. Its text comes from PvpData instead of the player's own
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLeaderBuffGuideEnemy : MonoBehaviour
{
    public static UiLeaderBuffGuideEnemy ins { get; private set; }
    PFSM fsm;
    public Transform body;
    public Animator anim;
    public UILabel lbDesc;

    void Awake()
    {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }



    public void In_BringIn()
    {
        fsm.ChangeState(EState.BRING_IN, Out_BringIn);
        // preState is the state before this call, so reopening while shown turns into a close.
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                In_DissMiss();
                break;

            case EState.DISS_MISS:
            case EState.NULL:
                gameObject.SetActive(true);
                UpdateDisplay();
                anim.SetTrigger("play");
                break;
        }
    }
    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, Out_DissMiss);

        switch (fsm.preState)
        {
            // Only a close from BRING_IN plays the animation.
            case EState.BRING_IN:
                StartCoroutine(Co_DissMiss());
                break;
        }


    }
    IEnumerator Co_DissMiss()
    {
        anim.SetTrigger("close");
        yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(anim, "close"));
        gameObject.SetActive(false);
    }
    void Out_DissMiss()
    {
        // Stops a pending close coroutine when the popup is reopened.
        StopAllCoroutines();
    }
    void Out_BringIn()
    {
        StopAllCoroutines();
    }

    void UpdateDisplay()
    {
        // Fills the enemy template with the enemy leader's position name and the buff value stored
        // in PvpData.
        lbDesc.text = string.Format(DicMsg.ToMsg(Msg.DESC_LEADER_STATE_ENEMY),
            IxvedexName.GetLeaderPositionName(PvpData.enemyLeader),
            PvpData.enemyLeaderBuff);
    }

}
