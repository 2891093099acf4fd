/*
 * Shows the leader bonus description popup as a toggle driven by a PFSM state machine. Awake
 * registers the instance, adds the state machine, turns the body on and hides the object.
 * In_BringIn enters BRING_IN, and if the previous state was already BRING_IN it closes instead, so
 * a second call dismisses the popup. Closing plays the close trigger and deactivates the object
 * after the clip length in real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLeaderBuffGuide : MonoBehaviour
{
    public static UiLeaderBuffGuide ins { get; private set; }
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
        // The switch reads preState after ChangeState, so it sees the state this call is leaving.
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

        // Only a close from BRING_IN animates; from any other state this call just records
        // DISS_MISS.
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                StartCoroutine(Co_DissMiss());
                break;
        }


    }
    IEnumerator Co_DissMiss()
    {
        anim.SetTrigger("close");
        // Waits in real time, so the close still finishes while the time scale is zero.
        yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(anim, "close"));
        gameObject.SetActive(false);
    }
    void Out_DissMiss()
    {
        // Runs on leaving DISS_MISS, so reopening mid-close stops Co_DissMiss before it can
        // deactivate the popup.
        StopAllCoroutines();
    }
    void Out_BringIn()
    {
        StopAllCoroutines();
    }

    void UpdateDisplay()
    {
        // Fills the localised template with the leader position name, the rebirth attack bonus,
        // the bonus gold and the completed scenario count minus one.
        lbDesc.text = string.Format(DicMsg.ToMsg(Msg.DESC_LEADER_STATE),
            IxvedexName.GetLeaderPositionName(DataManager.ins.leader),
            RebirthManager.rebirthAtkUp.ToString(), IxvedexGold.CalBonusGold(),
            DataManager.ins.completeScenarios1.Count - 1);
    }
}
