/*
 * Shows a confirmation dialog for a hero grade change that has a single rating-up section. BringIn
 * stores the hero id, ask kind and callback, opens the panel, and routes back-key and blind taps
 * to BtnCancel before refreshing the child views. BtnOk or BtnCancel builds a success or CANCEL
 * PResult, and DissMiss closes the panel and passes it to the callback.
 */
using UnityEngine;
using System;

public class UiHeroDetail_Grade_Ask : MonoBehaviour
{

    #region 싱글톤

    public static UiHeroDetail_Grade_Ask ins
    {
        get;
        private set;
    }
    #endregion

    public UIPanel uiPanel;
    public Transform body;
    public GameObject blind;

    int mHeroId;
    UpdateTarget mAskType;
    Action<PResult> mOnFinish;
    PResult mResult;

    public GameObject forRatingUp;
    public UILabel lbDesc;

    private void Awake()
    {
        // The singleton is registered and children are found while active; the panel then hides
        // itself until BringIn.
        ins = this;
        this.uiPanel = this.gameObject.GetComponent<UIPanel>();

        if (this.body == null)
        {
            this.body = this.transform.Find("Body");
        }

        // Falls back to the child named "blind" only when no reference was assigned; the child
        // must exist.
        if (this.blind == null)
        {
            this.blind = this.transform.Find("blind").gameObject;
        }

        this.body.gameObject.SetActive(true);
        this.blind.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Clears the static reference only when it still refers to this instance.
        if (ins == this)
        {
            ins = null;
        }
    }
    
    public void BringIn(int _heroId, UpdateTarget _askType, Action<PResult> _onFinish)
    {
        mHeroId = _heroId;
        mAskType = _askType;
        mOnFinish = _onFinish;

        this.gameObject.SetActive(true);

        PUi.ins.PlayAudioUiOpen();

        // The back key and the blind both lead to BtnCancel, so either way out reports a cancel.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.BackBlindOnWhite(transform, BtnCancel);

        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(this.transform);
        ActiveByTarget();

        var tempLeafs = this.transform.GetComponentsInChildren<Leaf_HeroInfo>(true);
        foreach (var item in tempLeafs)
        {
            item.UpdateDisplay(mHeroId);
        }

        UpdateDisplay_Desc();
    }

    void ActiveByTarget()
    {
        switch (mAskType)
        {
            // Only HeroRatingUp shows the rating section; every other kind hides it.
            case UpdateTarget.HeroRatingUp:
                forRatingUp.SetActive(true);
                break;
            default:
                forRatingUp.SetActive(false);
                break;
        }
    }

    public void DissMiss()
    {
        PUi.ins.BackBlindOffWhite(transform);
        PUi.ins.PlayAudioUiClose();

        PUi.ins.BackKeyOff(BtnCancel);
        this.gameObject.SetActive(false);

        // Passes the result the pressed button just built.
        if (mOnFinish != null)
            mOnFinish(mResult);
    }

    public void BtnCancel()
    {
        this.mResult = new PResult();
        this.mResult.SetFail(PResultCode.CANCEL, null, 0);
        DissMiss();
    }

    public void BtnOk()
    {
        this.mResult = new PResult();
        this.mResult.SetSuccess(null, 0);
        DissMiss();
    }

    void UpdateDisplay_Desc()
    {
        string tempDesc = null;
        switch (mAskType)
        {
            case UpdateTarget.HeroRatingUp:
                tempDesc = DicMsg.ToMsg(20029);
                break;
            // Every kind other than HeroRatingUp uses a second message id.
            default:
                tempDesc = DicMsg.ToMsg(20177);
                break;
        }
        // The message is a format string whose {0} receives DicMsg's text for the hero id.
        lbDesc.text = string.Format(tempDesc, DicMsg.ToMsg(mHeroId));
    }


}
