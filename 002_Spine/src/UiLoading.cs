/*
 * Full-screen loading panel with a progress bar and a random tip. BringIn resets progress, picks a
 * new tip and plays the in animation, then runs an optional callback when it ends; DissMiss plays
 * the out animation, resets progress and hides. Progress and tip are also kept in static fields,
 * so BringInWithSavedProgress can show the panel at once with the last values and no animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class UiLoading : MonoBehaviour
{
    public static UiLoading ins { get; private set; }

    public UIPanel uiPanel;

    /// <summary>
    /// Static, so the value outlives this instance; every progress write updates it.
    /// </summary>
    static float mSavedProgress;
    /// <summary>
    /// Reads return the bar's current value, while writes update both the bar and the static copy;
    /// setting 0.4 makes a later BringInWithSavedProgress show 0.4.
    /// </summary>
    public float progress
    {
        get
        {
            return mProgressbar.value;
        }

        set
        {
            mSavedProgress = value;
            mProgressbar.value = value;
        }
    }


    public Transform mBody;

    public PInOutAnimation mInOutAnimation;

    public UIProgressBar mProgressbar;

    Action mOnEndBringIn;

    public UILabel mLbGameTip;

    /// <summary>
    /// Last chosen tip, static so RestoreTip can show it again.
    /// </summary>
    static string mCatchedTip = string.Empty;

    #region Unity
    void Awake()
    {
        ins = this;

        // Replaces any inspector-assigned panel with the one on this object; its depth is used for
        // back-key and blind registration.
        uiPanel = GetComponent<UIPanel>();
        mBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    #endregion

    /// <summary>
    /// Shows the panel immediately, with no in animation, front blind or callback, but registers
    /// the back key as BringIn does.
    /// </summary>
    public void BringInWithSavedProgress()
    {
        gameObject.SetActive(true);
        progress = mSavedProgress;
        RestoreTip();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
    }

    public void BringIn(Action _onEndBringIn = null)
    {
        gameObject.SetActive(true);
        mOnEndBringIn = _onEndBringIn;
        progress = 0.0f;
        UpdateGameTip();
        StartCoroutine(BringInRoutine());
    }

    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }

    /// <summary>
    /// Empty, so the back key registered for this panel has no effect.
    /// </summary>
    public void BtnCancel()
    {
    }

    public void BtnExitApp()
    {
        GameScene.ins.ExitApp();
    }

    IEnumerator BringInRoutine()
    {
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        UpdateDisplay();
        mInOutAnimation.ResetForBringIn();
        yield return null;

        mInOutAnimation.BringIn();
        // The callback runs only after the animation stops playing and the front blind is lifted.
        yield return new WaitWhile(() => { return mInOutAnimation.isPlaying; });
        PUi.ins.FrontBlindOff(transform);

        if (mOnEndBringIn != null)
        {
            mOnEndBringIn.Invoke();
        }
    }

    IEnumerator DissMissRoutine()
    {
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        mInOutAnimation.DissMiss();
        yield return new WaitWhile(() => { return mInOutAnimation.isPlaying; });

        PUi.ins.FrontBlindOff(transform);
        // Also resets the static saved progress, since the setter writes both.
        progress = 0.0f;
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
    }

    private void UpdateGameTip()
    {
        mCatchedTip = DicTip.GetRandomTip();
        mLbGameTip.text = mCatchedTip;
    }

    private void RestoreTip()
    {
        mLbGameTip.text = mCatchedTip;
    }
}
