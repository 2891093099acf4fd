/*
 * Shows a survey prompt with open and close animations, guarded by a PFSM so that opening happens
 * only from NULL or DISS_MISS and closing only from BRING_IN. Each animation plays behind a front
 * blind that blocks input until it finishes. Opening also registers the back key and the back
 * blind to BtnCancel, and closing releases them before hiding the object. The survey button calls
 * IxvedexOneStoreBeta.OpenSurvey and leaves the panel open.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UiSurvey : Ui
{
    public static UiSurvey ins { get; private set; }
    PFSM mainFsm;

    public UiAnim uiAnimDissMiss;
    public UiAnim uiAnimBringIn;
    
    private void Awake()
    {
        ins = this;
        mainFsm = gameObject.AddComponent<PFSM>();
        ReadyUi();
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    // 프로세스
    public void In_BringIn()
    {
        switch (mainFsm.currentState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                // The state changes before the coroutine starts, so a second call during the
                // opening animation is ignored.
                mainFsm.ChangeState(EState.BRING_IN);
                gameObject.SetActive(true);
                StartCoroutine(Co_BringIn());
                break;
        }
    }
    public void In_DissMiss()
    {
        switch (mainFsm.currentState)
        {
            // Closing is accepted as soon as the state is BRING_IN, even while the opening
            // animation is still playing.
            case EState.BRING_IN:
                mainFsm.ChangeState(EState.DISS_MISS);
                StartCoroutine(Co_DissMiss());
                break;
        }
    }
    private IEnumerator Co_DissMiss()
    {
        PUi.ins.PlayAudioUiClose();

        PUi.ins.FrontBlindOn(myPanel.depth, transform);

        uiAnimDissMiss.Play();
        while (uiAnimDissMiss.isPlaying)
        {
            yield return null;
        }
        
        PUi.ins.FrontBlindOff(transform);
        PUi.ins.BackBlindOff(transform);
        PUi.ins.BackKeyOff(BtnCancel);
        // The back blind and back key are released only after the closing animation has ended.
        gameObject.SetActive(false);
    }
    private IEnumerator Co_BringIn()
    {
        PUi.ins.PlayAudioUiOpen();

        PUi.ins.BackKeyOn(myPanel.depth, BtnCancel);
        
        PUi.ins.FrontBlindOn(myPanel.depth, transform);
        PUi.ins.BackBlindOn(transform, BtnCancel);

        uiAnimBringIn.Play();
        while (uiAnimBringIn.isPlaying)
        {
            yield return null;
        }        

        PUi.ins.FrontBlindOff(transform);
    }
    public void BtnCancel()
    {
        In_DissMiss();
    }

    public void BtnMoveSurvey()
    {
        IxvedexOneStoreBeta.OpenSurvey();
    }
}
