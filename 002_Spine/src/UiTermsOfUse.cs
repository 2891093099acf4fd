/*
 * Shows the terms-of-use text, and when the player agrees it closes and runs the callback given to
 * BringIn. Opening and closing each play a PInOutAnimation behind a front blind that blocks input
 * until the animation stops. The text comes from a Resources text asset chosen by language: Korean
 * for KR and English for every other language.
 */
using UnityEngine;
using System;
using System.Collections;

public class UiTermsOfUse : MonoBehaviour
{
    public static UiTermsOfUse Ins { get; private set; }

    Transform mBody;
    public UIPanel uiPanel;

    public PInOutAnimation mInOutAnimation;
    Action mFinished;

    public UILabel mLbContents;

    private void Awake()
    {
        Ins = this;

        // Found by child name, so the prefab must contain a child named Body.
        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }

    public void BringIn(Action _finished)
    {
        mFinished = _finished;
        gameObject.SetActive(true);
        StartCoroutine(BringIn_Routine());
    }

    IEnumerator BringIn_Routine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);
        // The animation is reset and the text filled in before waiting one frame, and only then
        // does the open animation play.
        mInOutAnimation.ResetForBringIn();

        Update_TermsOfUse();
        yield return null;
        mInOutAnimation.BringIn();

        yield return new WaitWhile(() => mInOutAnimation.isPlaying);

        PUi.ins.FrontBlindOff(transform);

    }

    /// <summary>
    /// Each call starts its own closing routine, and each routine runs mFinished when it ends.
    /// </summary>
    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }

    IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        mInOutAnimation.DissMiss();
        yield return new WaitWhile(() => mInOutAnimation.isPlaying);

        PUi.ins.FrontBlindOff(transform);

        gameObject.SetActive(false);

        // The callback runs after the object is hidden; a null callback is allowed.
        if (mFinished != null)
        {
            mFinished();
        }
    }

    void Update_TermsOfUse()
    {
        TextAsset asset = new TextAsset();

        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                asset = Resources.Load<TextAsset>("txt/term-of-use-kr");
                break;
            case E_LANGUAGE_TYPE.EN:
                asset = Resources.Load<TextAsset>("txt/term-of-use-en");
                break;
            default:
                asset = Resources.Load<TextAsset>("txt/term-of-use-en");
                break;
        }
        mLbContents.text = asset.text;
    }

    // Button
    public void BtnAgree()
    {
        DissMiss();
    }
}
