/*
 * Panel offering a Google Play or guest login. BringIn stores a selection callback and plays the
 * optional in animation. Each button records the chosen LoginMode and passes it to the callback
 * without closing the panel, so the caller closes it with DissMiss, whose own callback runs after
 * the panel is hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLoginSelect : MonoBehaviour
{
    public static UiLoginSelect ins { get; private set; }

    public UIPanel uiPanel;
    public Transform mBody;
    public PInOutAnimation mInOutAnimation;
    
    /// <summary>
    /// Selection callback; when it is null, the buttons only play the click sound.
    /// </summary>
    Action<LoginMode> mOnSelecte;
    Action mOnDissMiss;

    LoginMode mSelectedType;


    #region Unity
    void Awake()
    {
        ins = this;

        uiPanel = gameObject.GetComponent<UIPanel>();
        mBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if(ins == this)
        {
            ins = null;
        }
    }
    #endregion



    public void BringIn(Action<LoginMode> _onSelecte)
    {
        gameObject.SetActive(true);
        mOnSelecte = _onSelecte;
        StartCoroutine(BringInRoutine());
    }

    public void DissMiss(Action _onFinishDissMiss)
    {
        // Skipped when the panel is already hidden, because Unity cannot start a coroutine on an
        // inactive object; the finish callback is then not invoked.
        if(gameObject.activeSelf)
            StartCoroutine(DissMissRoutine(_onFinishDissMiss));
    }

    /// <summary>
    /// Empty, so the back key registered for this panel has no effect.
    /// </summary>
    public void BtnCancel()
    {
    }

    public void BtnSelect_Google()
    {
        PUi.ins.PlayAudioClick();
        mSelectedType = LoginMode.GOOGLE_PLAY;
        if (mOnSelecte != null)
        {
            mOnSelecte.Invoke(mSelectedType);
        }
    }

    public void BtnSelect_Guest()
    {
        PUi.ins.PlayAudioClick();
        mSelectedType = LoginMode.GUEST;
        if (mOnSelecte != null)
        {
            mOnSelecte.Invoke(mSelectedType);
        }
    }

    IEnumerator BringInRoutine()
    {
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        UpdateDisplay();

        // The in-out animation is optional; without it the panel appears after one frame and the
        // front blind lifts at once.
        if(mInOutAnimation != null)
            mInOutAnimation.ResetForBringIn();

        yield return null;
        
        if(mInOutAnimation != null)
        {
            mInOutAnimation.BringIn();
            yield return new WaitWhile(() => { return mInOutAnimation.isPlaying; });
        }

        PUi.ins.FrontBlindOff(transform);
    }

    IEnumerator DissMissRoutine(Action _onFinishDissMiss)
    {
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);

        if (mInOutAnimation != null)
        {
            mInOutAnimation.DissMiss();
            yield return new WaitWhile(() => { return mInOutAnimation.isPlaying; });
        }

        PUi.ins.FrontBlindOff(transform);

        gameObject.SetActive(false);

        // Runs after the panel is hidden and the front blind is lifted.
        if(_onFinishDissMiss != null)
        {
            _onFinishDissMiss.Invoke();
        }
    }


    

    public void UpdateDisplay()
    {
    }
}
