/*
 * Modal caution popup about local saving. BringIn stores a callback, activates the object and
 * animates it in. Only BtnYes closes it, through DissMiss, which animates out, deactivates the
 * object and then runs the stored callback. The back key and back blind are wired to BtnCancel,
 * which just plays a click, so they do not close the popup. BtnToggleCheck flips the shared
 * KitLocalSaveCaution state and refreshes the Leaf_Active views to show it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UiCautionLocalSave : MonoBehaviour
{
    public static UiCautionLocalSave ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;
    public PInOutAnimation inOutAnimation;


    Action mOnDissMissEnd;





    void Awake()
    {
        ins = this;

        // The body is forced visible while the root is hidden, so activating the root later is
        // enough to show it.
        body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }


    public void BringIn(Action _onDissMissEnd)
    {
        mOnDissMissEnd = _onDissMissEnd;

        this.gameObject.SetActive(true);
        StartCoroutine(BringInRoutine());
    }
    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, this.transform);
        PUi.ins.BackBlindOn(this.transform, BtnCancel);
        Leaf_Active.UpdateAll(this.transform);
        inOutAnimation.ResetForBringIn();
        yield return null;
        inOutAnimation.BringIn();
        yield return new WaitWhile(() => inOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(this.transform);
    }
    void BtnCancel()
    {
        PUi.ins.PlayAudioClick();
    }

    public void BtnYes()
    {
        DissMiss();
    }
    
    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }
    IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.BackBlindOff(this.transform);
        PUi.ins.FrontBlindOn(uiPanel.depth, this.transform);
        inOutAnimation.DissMiss();
        yield return new WaitWhile(() => inOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(this.transform);
        this.gameObject.SetActive(false);

        // The callback passed to BringIn runs only after the out animation has finished and the
        // popup is hidden.
        mOnDissMissEnd?.Invoke();
    }


    public void BtnToggleCheck()
    {
        if (KitLocalSaveCaution.state == LocalSaveCautionState.CHECKED)
        {
            KitLocalSaveCaution.state = LocalSaveCautionState.UNCHECKED;
        } 
        else
        {
            KitLocalSaveCaution.state = LocalSaveCautionState.CHECKED;
        }
        Leaf_Active.UpdateAll(transform);
    }
}
