/*
 * Lets the player swap a chosen hero into one of the on-field positions. SetHero records the
 * incoming hero, then BringIn opens the panel and fills five slots with the units UnitManager
 * reports on the field. The slots are built once from a template. When a slot is hit, PlaceHero
 * checks that the target unit exists, is alive and that no single battle is running. It shows a
 * message if a check fails, and otherwise asks IxvedexHero to change the hero and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiHeroDetail_Place : MonoBehaviour
{
    #region 싱글톤

    public static UiHeroDetail_Place ins
    {
        get;
        private set;
    }
    #endregion

    public UIPanel uiPanel;
    public Transform body;
    Action mOnDissMiss;

    /// <summary>
    /// Set on the first build so later openings reuse the same five slots.
    /// </summary>
    bool mChangeHeroListInitilized;
    List<UiItemChangeSlot> mListChangeSlot = new List<UiItemChangeSlot>();
    public GameObject resItemChangeSlot;
    public UIGrid gridChangeSlot;
    int mSelectedHeroId;

    private void Awake()
    {
        ins = this;
        this.uiPanel = this.gameObject.GetComponent<UIPanel>();

        if (this.body == null)
        {
            this.body = this.transform.Find("Body");
        }


        this.body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// The close callback is optional and replaced on every opening.
    /// </summary>
    public void BringIn(Action _onDissMiss = null)
    {
        this.gameObject.SetActive(true);
        this.mOnDissMiss = _onDissMiss;
        AddEvent();
        PUi.ins.PlayAudioUiOpen();
        // The back key and the blind tap both close through BtnCancel.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnCancel);
        PUi.ins.BackBlindOnWhite(transform, BtnCancel);

        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        UpdateChangeHeroList();
    }

    public void DissMiss()
    {
        RevEvent();

        PUi.ins.BackBlindOffWhite(transform);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnCancel);
        this.gameObject.SetActive(false);

        if (mOnDissMiss != null)
            mOnDissMiss();
    }

    public void BtnCancel()
    {
        DissMiss();
    }

    #region Change Hero List

    void AddEvent()
    {
    }

    void RevEvent()
    {
    }

    void MakeChangeHeroList()
    {
        if (mChangeHeroListInitilized)
            return;

        mChangeHeroListInitilized = true;

        // The slot count is fixed at five; each entry is added as null and then filled so index i
        // matches the i-th clone.
        for (int i = 0; i < 5; i++)
        {
            mListChangeSlot.Add(null);
            GameObject go = GameObject.Instantiate(resItemChangeSlot, gridChangeSlot.transform);
            UiItemChangeSlot item = go.GetComponent<UiItemChangeSlot>();
            mListChangeSlot[i] = item;
        }

        // The template is hidden after cloning; clones made while it was active stay active.
        resItemChangeSlot.SetActive(false);
        gridChangeSlot.Reposition();
    }

    void UpdateChangeHeroList()
    {
        MakeChangeHeroList();
        SetChangeHeroSlot();
    }

    void SetChangeHeroSlot()
    {
        HeroUnit[] tempArray = UnitManager.ins.GetPlayerHeroOnField();
        // Each field position i feeds slot i, so the field array must hold no more than five
        // entries; a null position makes that slot show its empty state.
        for (int i = 0; i < tempArray.Length; i++)
        {
            if (tempArray[i] != null)
            {
                mListChangeSlot[i].SetHero(tempArray[i], i);
            }
            else
            {
                mListChangeSlot[i].SetHero(null, i);
            }
        }
    }

    public void SetHero(int _heroId)
    {
        // Must be set before a slot is hit, because PlaceHero swaps in this id.
        mSelectedHeroId = _heroId;
    }

    public void PlaceHero(int _targetHeroId, int _slotIndex)
    {
        PlayerUnit tempTarget = UnitManager.ins.GetPlayerHero(_targetHeroId);

        //비정상, 불가능 상황
        if (tempTarget == null)
        {
            // An unknown target id leaves the panel open and does nothing.
            return;
        }

        //대상이 죽음 상태일때
        if (tempTarget.isDead)
        {
            // A dead target shows a message and the panel stays open.
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20329));
            UiAsk.ins.BringIn(null);
            return;
        }

        //싱글 배틀 중인 상황
        if (tempTarget.isSingleBattleMode || GameManager.ins.isSingleBattle)
        {
            // Either the unit or the game being in single-battle mode blocks the swap.
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20330));
            UiAsk.ins.BringIn(null);
            return;
        }

        IxvedexHero.ins.ChangeHero(tempTarget, this.mSelectedHeroId);
        // The panel closes only after the change has been requested.
        DissMiss();

    }


    #endregion
}
