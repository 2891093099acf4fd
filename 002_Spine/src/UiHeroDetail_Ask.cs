/*
 * Shows a confirmation dialog for a hero upgrade. The stored ask kind decides which of three
 * sub-panels is visible and which description is shown. BringIn stores the hero id, the kind and
 * the callback, opens the panel, and hooks the back key and blind to BtnCancel before refreshing
 * the child views. BtnOk or BtnCancel builds a success or CANCEL PResult and goes through
 * DissMiss, which removes those hooks, hides the panel and passes the result to the callback. The
 * static ins points at the most recently awakened instance.
 */
using UnityEngine;
using System;

public class UiHeroDetail_Ask : MonoBehaviour
{

    #region 싱글톤

    public static UiHeroDetail_Ask ins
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

    public GameObject forStarUp;
    public GameObject forSkillUp;
    public GameObject forRatingUp;
    public UILabel lbDesc;

    private void Awake()
    {
        // The panel is set as the singleton and finds its children while still active, then
        // deactivates itself; later BringIn calls reach it through ins.
        ins = this;
        this.uiPanel = this.gameObject.GetComponent<UIPanel>();

        // Inspector references are kept; only an unassigned field is looked up by child name, and
        // the child must exist or the following lines throw.
        if (this.body == null)
        {
            this.body = this.transform.Find("Body");
        }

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
        // Clears the static reference only if it still points here, so a newer instance keeps its
        // registration.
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

        // Both the back key and a tap on the blind call BtnCancel, so leaving either way reports a
        // cancel.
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
            case UpdateTarget.HeroStarUp:
                forStarUp.SetActive(true);
                forSkillUp.SetActive(false);
                forRatingUp.SetActive(false);
                break;

            case UpdateTarget.HeroRatingUp:
                forStarUp.SetActive(false);
                forSkillUp.SetActive(false);
                forRatingUp.SetActive(true);
                break;
            case UpdateTarget.HeroSkillUp:
                forStarUp.SetActive(false);
                forSkillUp.SetActive(true);
                forRatingUp.SetActive(false);
                break;
            // Any kind other than the three upgrade kinds hides all three sub-panels.
            default:
                forStarUp.SetActive(false);
                forSkillUp.SetActive(false);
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

        // The callback receives the result set by the button just before; calling DissMiss
        // directly passes whatever mResult already holds, null before any button has been used.
        if (mOnFinish != null)
            mOnFinish(mResult);
    }

    public void BtnCancel()
    {
        // A new PResult is built on every close rather than reusing the previous one.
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
            case UpdateTarget.HeroStarUp:
                tempDesc = DicMsg.ToMsg(20028);
                break;
            case UpdateTarget.HeroRatingUp:
                tempDesc = DicMsg.ToMsg(20029);
                break;
            case UpdateTarget.HeroSkillUp:
                tempDesc = DicMsg.ToMsg(20030);
                break;
            default:
                // Unlisted kinds fall back to the same message id as the rating-up case.
                tempDesc = DicMsg.ToMsg(20029);
                break;
        }
        // The looked-up message serves as a format string, and {0} receives the text DicMsg
        // returns for the hero id.
        lbDesc.text = string.Format(tempDesc, DicMsg.ToMsg(mHeroId));
    }

}
