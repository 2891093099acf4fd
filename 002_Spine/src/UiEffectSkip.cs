/*
 * A touch-to-skip overlay guarded by a PFSM state. In_BringIn works only from NONE or DISS_MISS;
 * it stores the callback, shows the overlay and claims the back key. In_DissMiss works only from
 * BRING_IN and undoes that. BtnClose only runs the callback and leaves the overlay open, so the
 * caller must call In_DissMiss itself.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UiEffectSkip : MonoBehaviour
{
    public static UiEffectSkip ins { get; private set; }

    PFSM mFsm;
    public UIPanel uiPanel;
    public Transform body;
    Action mOnTouched;

    private void Awake()
    {
        ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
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
    public void In_BringIn(Action _onTouched)
    {
        if (mFsm.currentState == EState.NONE || mFsm.currentState == EState.DISS_MISS)
        {
            mFsm.ChangeState(EState.BRING_IN);
            mOnTouched = _onTouched;
            gameObject.SetActive(true);
            PUi.ins.BackKeyOn(uiPanel.depth, DumiFun);
        }
        else
        {
            // Do Nothing
        }
    }
    public void In_DissMiss()
    {
        if (mFsm.currentState == EState.BRING_IN)
        {
            mFsm.ChangeState(EState.DISS_MISS);
            PUi.ins.BackKeyOff(DumiFun);
            gameObject.SetActive(false);
        }
        else
        {
            // Do Nothing
        }
    }
    /// <summary>
    /// The back key is registered with this empty handler, so pressing it while the overlay is up
    /// runs no action here.
    /// </summary>
    void DumiFun() { }

    public void BtnClose()
    {
        if (mFsm.currentState == EState.BRING_IN)
        {
            if (mOnTouched != null)
            {
                mOnTouched();
            }
        }
    }
}
