/*
 * Shared modal dialog. A caller first picks the content with one of the SetInfo_ methods, which
 * activates exactly one child set and fills it, and then calls BringIn with an optional callback.
 * BtnYes, BtnNo and BtnCancel store an eAskResult and start the close routine. That routine plays
 * the out animation, hides the object and finally passes the stored result to the callback. The
 * back key and the back blind both route to BtnCancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiAsk : MonoBehaviour
{
    public static UiAsk ins { get; private set; }


    /// <summary>
    /// Callback for the current opening; every BringIn replaces it, and DissMissWithOutEvent clears
    /// it.
    /// </summary>
    private Action<eAskResult> mOnResult;
    /// <summary>
    /// Set by the button handlers just before the close routine reads it.
    /// </summary>
    private eAskResult mAskResult;

    public UIPanel uiPanel;
    public Transform mBody;
    public PInOutAnimation mInOutAnimation;

    [Header("셋트 Yes or No")]
    public UiAskItem_YesNo setYesOrNo;

    [Header("셋트 Yes")]
    public UiAskItem_Yes setYes;

    [Header("셋트 Exit")]
    public UiAskItem_Exit setExit;

    [Header("셋트 오프라인 보상 골드 업")]
    public UiAskItem_OfflineGoldUpByJem setOfflineGOldUpByJewel;

    [Header("세트 아이템 부족 상점 이동")]
    public UiAskItem_LackItemGoShop setLackItemGoShop;

    [Header("이름입력 실패 창")]
    public UiAskItem_SetUserNameFail setSetUserNameFail;

    [Header("훈련 창")]
    public UiAskItem_UpgradeStar setStarUpgrade;

    private void Awake()
    {
        ins = this;
        
        mBody.gameObject.SetActive(true);

        uiPanel = GetComponent<UIPanel>();

        // The dialog starts hidden until BringIn activates it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
           ins = null;
        }
    }

    //질문 타입에따라 온오프를 진행
    private void OnOff(eAskType _askType)
    {
        if (_askType == eAskType.YesNo)
        {
            setYesOrNo.gameObject.SetActive(true);
        }
        else
        {
            setYesOrNo.gameObject.SetActive(false);
        }

        if (_askType == eAskType.Yes)
        {
            setYes.gameObject.SetActive(true);
        }
        else
        {
            setYes.gameObject.SetActive(false);
        }


        // Each time the Exit set is shown, it also refreshes its own label text.
        if (_askType == eAskType.Exit)
        {
            setExit.gameObject.SetActive(true);
            UiAskItem_Exit _exit = setExit.GetComponent<UiAskItem_Exit>();
            if (_exit != null)
            {
                _exit.UpdateDisplay();
            }
            else
            {

            }
        }
        else
        {
            setExit.gameObject.SetActive(false);
        }

        if (_askType == eAskType.OfflineGoldUpByJewel)
        {
            setOfflineGOldUpByJewel.gameObject.SetActive(true);
        }
        else
        {
            setOfflineGOldUpByJewel.gameObject.SetActive(false);
        }

        if (_askType == eAskType.LackItemGoShop)
        {
            setLackItemGoShop.gameObject.SetActive(true);
        }
        else
        {
            setLackItemGoShop.gameObject.SetActive(false);
        }

        if (_askType == eAskType.SetUserNameFail)
        {
            setSetUserNameFail.gameObject.SetActive(true);
        }
        else { setSetUserNameFail.gameObject.SetActive(false); }

        if (_askType == eAskType.SetStarUpgrade)
        {
            setStarUpgrade.gameObject.SetActive(true);
        }
        else
        {
            setStarUpgrade.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Sets the content only; the dialog stays hidden until BringIn is called.
    /// </summary>
    public void SetInfo_Yes(string _msg)
    {
        OnOff(eAskType.Yes);
        setYes.SetInfo(_msg);
    }

  
    public void SetInfo_YesNo(string _msg)
    {
        OnOff(eAskType.YesNo);
        setYesOrNo.SetInfo(_msg);
    }

    public void SetInfo_Exit()
    {
        OnOff(eAskType.Exit);
    }

    public void SetInfo_UpgradeStar(string _msg, SInt _prev, SInt _next)
    {
        OnOff(eAskType.SetStarUpgrade);

        setStarUpgrade.SetInfo(_msg, _prev, _next);
    }

    public void SetInfo_OfflineGoldUpByJewel(string _msg, int _needJem, BigInt _rewardGold, int _multi)
    {
        OnOff(eAskType.OfflineGoldUpByJewel);

        setOfflineGOldUpByJewel.SetInfo(_msg, _needJem, _rewardGold, _multi);
    }


    public void SetInfo_LackItemGoShop(eItemType _itemType, int _needValue)
    {
        OnOff(eAskType.LackItemGoShop);

        setLackItemGoShop.SetInfo(_itemType, _needValue);    
    }


    public void SetInfo_SetUserNameFail(string _msg)
    {
        OnOff(eAskType.SetUserNameFail);

        setSetUserNameFail.SetInfo(_msg);
    }



    public void BringIn(Action<eAskResult> _onResult = null)
    {
        // Activation comes first because coroutines cannot start on an inactive object.
        gameObject.SetActive(true);

        mOnResult = _onResult;

        StartCoroutine(BringInRoutine());
    }

    /// <summary>
    /// Clearing the callback first means the close routine finishes without reporting any result.
    /// </summary>
    public void DissMissWithOutEvent()
    {
        mOnResult = null;

        DissMiss();
    }


    public void DissMiss()
    {
        StartCoroutine(DissMissRoutine());
    }






    public void BtnCancel()
    {
        mAskResult = eAskResult.Cancel;

        DissMiss();
    }


    public void BtnYes()
    {
        mAskResult = eAskResult.Yes;

        DissMiss();
    }


    public void BtnNo()
    {
        mAskResult = eAskResult.No;

        DissMiss();
    }




    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();

        // The back key and the back blind are both tied to BtnCancel, so either one closes the
        // dialog with Cancel.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        // The front blind stays up only while the in animation plays and is removed once isPlaying
        // turns false.
        PUi.ins.FrontBlindOn(uiPanel.depth, transform);
        PUi.ins.BackBlindOn(transform, BtnCancel, true);
        



        UpdateDisplay();


        mInOutAnimation.ResetForBringIn();
        // One frame passes between the reset and the start of the in animation.
        yield return null;

        mInOutAnimation.BringIn();

        yield return new WaitWhile(() => mInOutAnimation.isPlaying);

        PUi.ins.FrontBlindOff(transform);

    }



    IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();

        // Back input is released at the start of the close, before the out animation runs.
        PUi.ins.BackKeyOff(BtnCancel);
        PUi.ins.BackBlindOff(transform, true);

        



        PUi.ins.FrontBlindOn(uiPanel.depth, transform);
        mInOutAnimation.DissMiss();
        yield return new WaitWhile(() => mInOutAnimation.isPlaying);
        PUi.ins.FrontBlindOff(transform);
        // The dialog is hidden before the callback runs, and the callback receives the result
        // stored by the button.
        gameObject.SetActive(false);


        if (mOnResult != null)
        {
            mOnResult.Invoke(mAskResult);
        }
    }



    public void UpdateDisplay()
    {
    }
}
