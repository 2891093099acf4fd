/*
 * Login reward calendar pop-up. In_BringIn opens it from DISS_MISS or NULL, builds one item per
 * entry of DicLoginReward.dicData on the first open and refreshes the items. With isOnlyCheck a
 * close button is shown; without it the button is hidden, and closing first tries to claim a
 * gainable day. A claim runs TryHitItem, In_HitItem and HitItem_Routine, which grants the reward,
 * shows it in UiItemsGet and closes. Closing needs the UiAnimation state: BtnClose or the claim
 * routine enters it, then In_DissMiss moves to DISS_MISS, hides the panel and opens UIEventList on
 * event days.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLoginReward : MonoBehaviour
{
    public static UiLoginReward ins { get; private set; }
    PFSM fsm;
    public UIPanel uiPanel;
    public Transform body;

    public GameObject UiBtnClose;
    
    public GameObject resItem;
    public UIGrid gridItem;
    List<UiLoginRewardItem> mItems = new List<UiLoginRewardItem>();


    #region Unity
    void Awake()
    {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
        body.gameObject.SetActive(true);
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
    /// True before the first open and after a close; BRING_IN and UiAnimation both count as open.
    /// </summary>
    public bool IsClosed()
    {
        if (fsm.currentState == EState.DISS_MISS || fsm.currentState == EState.NULL)
        {
            return true;
        }

        return false;
    }

    #region BringIn, DissMiss
    public void In_BringIn(bool isOnlyCheck = false)
    {
        switch (fsm.currentState)
        {
            case EState.DISS_MISS: // 전에 열렸었다.
            case EState.NULL: // 게임 시작
                fsm.ChangeState(EState.BRING_IN, Out_BringIn);

                gameObject.SetActive(true);

                // Item markers and BtnClose's claim attempt both depend on whether this button is
                // hidden.
                if (isOnlyCheck)
                {
                    UiBtnClose.SetActive(true);
                }
                else
                {
                    UiBtnClose.SetActive(false);
                }

                Co_BringIn();
                break;

            // Reopening calls BtnClose and then In_BringIn with no argument, so the second open
            // runs in claim mode.
            case EState.BRING_IN:
                // 닫아버리고
                BtnClose();

                // 다시 연다.
                In_BringIn();
                break;
        }
    }

    /// <summary>
    /// Acts only from UiAnimation, so callers must enter that state first, as BtnClose and
    /// HitItem_Routine do.
    /// </summary>
    public void In_DissMiss()
    {
        switch (fsm.currentState)
        {
            case EState.UiAnimation:
                fsm.ChangeState(EState.DISS_MISS, Out_DissMiss);
                Co_DissMiss();

                gameObject.SetActive(false);
                break;
        }
    }

    void Out_DissMiss()
    {
        StopAllCoroutines();
    }

    void Co_BringIn()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.BackBlindOn(transform, BtnClose, true);

        MakeItems();
        UpdateDisplay();
    }

    void Co_DissMiss()
    {
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        PUi.ins.BackBlindOff(transform, true);

        if (HotTimeEventManager.ins.isEventDay)
        {
            UIEventList.ins.BringIn();
        }
    }

    /// <summary>
    /// Builds only once, and later opens reuse mItems. The template is hidden and moved under this
    /// transform, then one clone per dictionary entry is named by its day padded to three digits,
    /// so day 7 gives "007".
    /// </summary>
    void MakeItems()
    {
        if (mItems.Count == 0)
        {
            resItem.gameObject.SetActive(false);
            resItem.transform.SetParent(transform);

            foreach (var _item in DicLoginReward.dicData)
            {
                var _go = Instantiate(resItem, gridItem.transform);
                _go.SetActive(true);
                var _uiItem = _go.GetComponent<UiLoginRewardItem>();
                
                mItems.Add(_uiItem);

                _go.name = _item.Value.day.ToString("000");

                _uiItem.SetData(_item.Value);
            }

            gridItem.Reposition();
        }
    }


    void UpdateDisplay()
    {
        foreach (var _item in mItems)
        {
            _item.UpdateDisplay();
        }
    }


    #endregion


    #region Events
    /// <summary>
    /// In claim mode, the first item whose TryHitItem succeeds starts its claim, and the close
    /// stops there because the claim routine closes the panel itself. Otherwise, or when no day is
    /// gainable, it enters UiAnimation so that In_DissMiss will act.
    /// </summary>
    public void BtnClose()
    {
        if (UiBtnClose.activeSelf == false)
        {
            foreach (var _item in mItems)
            {
                if (_item.BtnHit2())
                {
                    return;
                }
            }
        }

        fsm.ChangeState(EState.UiAnimation, Out_UiAnimation);
        In_DissMiss();
    }

    void Out_BringIn()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Returns true whenever the day is gainable, even if In_HitItem ignores the request because a
    /// claim is already running.
    /// </summary>
    public bool TryHitItem(UiLoginRewardItem _item)
    {
        if (LoginRewardManager.ins.IsGainAble(_item.info.day))
        {
            // 아이템 받기 실행
            In_HitItem(_item);
            return true;
        }

        return false;
    }
    

    /// <summary>
    /// Only BRING_IN starts a claim, so a second tap during the claim animation is ignored.
    /// </summary>
    void In_HitItem(UiLoginRewardItem _item)
    {
        switch (fsm.currentState)
        {
            case EState.UiAnimation:

                break;
            case EState.BRING_IN:
                fsm.ChangeState(EState.UiAnimation, Out_UiAnimation);
                StartCoroutine(HitItem_Routine(_item));
                break;
        }
    }

    void Out_UiAnimation()
    {
        StopAllCoroutines();
    }

    IEnumerator HitItem_Routine(UiLoginRewardItem _item)
    {
        if (LoginRewardManager.ins.IsGainAble(_item.info.day))
        {
            // UiSuperBlind covers the 0.5 real-second gain animation; the UiItemsGet contents come
            // from the manager's last-given fields, read after GainReward.
            UiSuperBlind.ins.BringIn(gameObject);

            LoginRewardManager.ins.GainReward(_item.info);
            _item.PlayGainAnimation();
            yield return new WaitForSecondsRealtime(0.5f);

            UiSuperBlind.ins.DissMiss(gameObject);
            UiItemsGet.ins.In_BringIn(Data_Item.Make(
                    LoginRewardManager.ins.lastGiveItem,
                    LoginRewardManager.ins.lastGiveItemId,
                    LoginRewardManager.ins.lastGiveItemValue
                    ));

            // Last step: the state is still UiAnimation, so this closes the panel.
            In_DissMiss();
        }
    }
    #endregion
}
