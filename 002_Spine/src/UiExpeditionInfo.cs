/*
 * The detail pop-up for one expedition, chosen by index. BringIn stores the index, sums the open
 * hero-slot count and lets BtnSetting pick one of three button groups. It then builds the title
 * and calls UpdateDisplay, which shows either the dispatch text and duration or the dispatched
 * heroes in five slots. onClick routes the buttons by ExpeditionType; the Can path closes this
 * pop-up and the map and opens hero select. Try_Into_SelectHero_Result then starts the expedition
 * and reopens both windows. A running expedition shows a one-second countdown that switches the
 * buttons when it reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button kinds passed to onClick: Can opens hero selection, Not offers instant completion for
/// jewels, End completes the expedition at index and Restart restarts it.
/// </summary>
public enum ExpeditionType
{
    Can,
    Not,
    End,
    Restart,
}
public class UiExpeditionInfo : MonoBehaviour
{
    public static UiExpeditionInfo ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;
    public int index;
    public UILabel title;

    public GameObject canInto;
    public GameObject canNot;
    public GameObject canEnd;
    public AntHero Expedition_Require_Jewel;

    [Header("남은 시간")]
    public UILabel remainTime;
    private Coroutine timer_Coroutine;

    [Header("파견중인 영웅 표시 관련")]
    public GameObject heroList;
    public GameObject results;

    public UILabel lbDesc1;
    public UILabel lbDesc2;
    public UILabel lbTime;
    public UIGrid grid2;
    public GameObject item;
    /// <summary>
    /// Open hero slots: the manager's count for this index and rebirth count, plus the hero-box
    /// unlocks. UpdateDisplay_AllItems locks every slot at or past this number.
    /// </summary>
    public int unlockCount;
    
    private UiHeroSelectedBoxItem[] mItems;

    private void Awake()
    {
        ins = this;
        
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void BringIn(int _index)
    {
        gameObject.SetActive(true);
        PUi.ins.BackBlindOn(transform, BtnClose, true);
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.PlayAudioUiOpen();
        index = _index;
        unlockCount = ExpeditionManager.ins.GetUnlockCount(index, DataManager.ins.rebirthCount);
        unlockCount += DataManager.ins.GetUnlockHeroBox(index);
        BtnSetting();

        title.text = string.Empty;
        // Each name entry is parsed with int.Parse, passed to DicMsg.ToMsg, and the results are
        // joined with ", ". Entries "10" and "11" give their two texts with a comma between.
        for (int i = 0; i < DicExpedition.GetInfo(index).names.Length; i++)
        {
            // 저장하고 있는 값에서 이름 가져오기
            title.text += DicMsg.ToMsg(int.Parse(DicExpedition.GetInfo(index).names[i]));
            if (i < DicExpedition.GetInfo(index).names.Length - 1)
            {
                title.text += ", ";
            }
        }
        UpdateDisplay();
    }

    public void BtnSetting()
    {
        DataManager.GetExpeditionInfo _condition = ExpeditionManager.ins.GetExpedition(index);
        // There are three states. No stored expedition shows canInto, an end in the future shows
        // canNot with a countdown, and an end already passed shows canEnd.
        if (_condition == null)
        {
            canInto.SetActive(true);
            canNot.SetActive(false);
            canEnd.SetActive(false);

        }
        else if ((DateTime.Compare(_condition.end, PRealDate.Time) > 0))
        {
            canInto.SetActive(false);
            canNot.SetActive(true);
            canEnd.SetActive(false);
            var _end = _condition.end - PRealDate.Time;

            // TimeSpan.Hours runs from 0 to 23, so a span of a day or more shows without its days.
            remainTime.text = string.Format("{0:00}:{1:00}:{2:00}",
                _end.Hours,
                _end.Minutes,
                _end.Seconds);

            // Co_Timer calls BtnSetting again when it reaches zero; the end has passed by then, so
            // no further timer starts.
            timer_Coroutine = StartCoroutine(Co_Timer(_condition.end));
            Expedition_Require_Jewel.UpdateDisplay(index);
        }
        else
        {
            canInto.SetActive(false);
            canNot.SetActive(false);
            canEnd.SetActive(true);
        }
    }
    public void DissMiss()
    {
        if (timer_Coroutine != null)
        {
            StopCoroutine(timer_Coroutine);
        }
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackBlindOff(transform, true);
        if (gameObject.activeSelf == true)
        {
            PUi.ins.BackKeyOff(BtnClose);
            gameObject.SetActive(false);
        }

    }
    public void onClick(ExpeditionType _type)
    {
        switch (_type)
        {
            case ExpeditionType.Can:
                // Both windows close before hero selection opens; the result callback reopens
                // them.
                ins.DissMiss();
                UiExpedition.ins.DissMiss();
                unlockCount = ExpeditionManager.ins.GetUnlockCount(index, DataManager.ins.rebirthCount);
                unlockCount += DataManager.ins.GetUnlockHeroBox(index);
                // Capped at five, the number of slots.
                if (unlockCount > 5)
                {
                    unlockCount = 5;
                }
                UiHeroPieces.ins.BringInForHeroSelect(Try_Into_SelectHero_Result,unlockCount, DogamType.SelectHero_Expedition);
                
                break;
            case ExpeditionType.Not:
                int _require_jewel = 0;
                _require_jewel = IxvedexCal.Expedition_Immediately_Require_Jewl(index);
                UiAsk.ins.SetInfo_YesNo(string.Format(DicMsg.ToMsg(20398), _require_jewel, "원정을 즉시 완료하시겠습니까?"));
                UiAsk.ins.BringIn(
                (_result) =>
                {
                    switch (_result)
                    {
                        case eAskResult.Yes:
                            // Completion and the jewel deduction happen only when the balance
                            // covers the cost, and the map is then refilled; otherwise a
                            // one-button notice is shown.
                            if (DataManager.ins.jewel >= _require_jewel)
                            {
                                ExpeditionManager.ins.Expedition_Complete(index);
                                DataManager.ins.MinusJewel(_require_jewel);
                                UiExpedition.ins.SetMapItems();
                            }
                            else
                            {
                                UiAsk.ins.SetInfo_Yes("금자가 부족합니다.");
                                UiAsk.ins.BringIn(
                                (_result2) =>
                                {
                                    
                                });
                            }
                            break;
                        case eAskResult.No:
                            break;
                        case eAskResult.Cancel:
                            break;
                    }
                });
                break;
            case ExpeditionType.End:
                ExpeditionManager.ins.Expedition_Complete(index);
                break;
            case ExpeditionType.Restart:
                ExpeditionManager.ins.Expedtion_Restart(index);
                break;
        }
    }

    IEnumerator Co_Timer(DateTime _endTime)
    {
        while (true)
        {
            // This is a scaled wait, unlike the realtime waits elsewhere, so the countdown pauses
            // while the time scale is zero.
            yield return new WaitForSeconds(1);
            var _span = _endTime - PRealDate.Time;
            remainTime.text = string.Format("{0:00}:{1:00}:{2:00}",
                _span.Hours,
                _span.Minutes,
                _span.Seconds);
            // At zero or below, the map and the buttons are refreshed and the timer ends.
            if (_span.TotalSeconds <= 0)
            {
                UiExpedition.ins.SetMapItems();
                BtnSetting();
                yield break;
            }
        }
    }

    public void Try_Into_SelectHero_Result(List<int> _r)
    {
        if (_r != null && _r.Count > 0)
        {
            // UpdateDisplay reads this same time value as minutes. A null or empty selection
            // starts nothing, but both windows are still reopened.
            int cost = DicExpedition.GetInfo(index).time;
            ExpeditionManager.ins.SetExpedition(index, cost, _r);
        }
        UiExpedition.ins.BringIn();
        ins.BringIn(index);
        ExpeditionManager.ins.TimerRoutine();
    }
    /// <summary>
    /// Works like Try_Into_SelectHero_Result but takes the index as an argument and reopens only
    /// this pop-up.
    /// </summary>
    public void Into_Result(List<int> _r,int _index)
    {
        if (_r != null && _r.Count > 0)
        {
            int cost = DicExpedition.GetInfo(_index).time;
            ExpeditionManager.ins.SetExpedition(_index, cost, _r);
        }
        ins.BringIn(index);
        ExpeditionManager.ins.TimerRoutine();
    }

    public void BtnClose()
    {
        DissMiss();
    }

    /////////////////////////////////////////////////////////////////////////////
    private void UpdateDisplay()
    {
        // null이면 출력 다르게 (준비된 영웅(1) 으로)
        var _expedition = DataManager.ins.GetExpedition(index);
        // With no expedition, the text shows the duration: a time of 90 minutes gives 1 hour and
        // 30 minutes, with seconds fixed at 0.
        if (_expedition == null)
        {
            heroList.SetActive(false);
            results.SetActive(true);

            lbDesc1.gameObject.SetActive(true);
            lbDesc2.gameObject.SetActive(true);
            lbTime.gameObject.SetActive(true);

            lbDesc1.text = DicMsg.ToMsg(20428);
            lbDesc2.text = DicMsg.ToMsg(20429);
            var _timeSpan = TimeSpan.FromMinutes((double)DicExpedition.GetInfo(index).time);
            lbTime.text = string.Format(DicMsg.ToMsg(20430), _timeSpan.Hours, _timeSpan.Minutes, 0);
            // 00시간 00분 00초
        }
        else
        {
            // Otherwise the dispatched heroes are placed in the slots. Slots are made if needed,
            // emptied, filled in list order, then locked and redrawn.
            heroList.SetActive(true);
            results.SetActive(false);
            lbDesc1.text = DicMsg.ToMsg(20428);
            lbTime.gameObject.SetActive(false);
            MakeItem();
            CleanHero_AllItems();
            for (int i = 0; i < _expedition.heros.Count; i++)
            {
                Add(_expedition.heros[i]);
            }
            UpdateDisplay_AllItems();
        }
    }
    private void MakeItem()
    {
        // Runs once. The template item becomes slot 0, four clones go under grid2, the slots are
        // named "0" to "4" and the grid is repositioned.
        if (mItems == null || mItems.Length == 0)
        {
            mItems = new UiHeroSelectedBoxItem[5];
            mItems[0] = item.GetComponent<UiHeroSelectedBoxItem>();

            for (int i = 1; i < 5; i++)
            {
                GameObject _item = Instantiate(item, grid2.transform);
                mItems[i] = _item.GetComponent<UiHeroSelectedBoxItem>();
            }

            for (int i = 0; i < 5; i++)
            {
                mItems[i].name = i.ToString();
            }
            grid2.Reposition();
        }
    }
    private void CleanHero_AllItems()
    {
        foreach (var _item in mItems)
        {
            if (_item == null)
            {
                continue;
            }
            // Hero id 0 marks an empty slot; Add and InsertedHero both rely on that.
            _item.SetHero(0);
        }

    }
    private bool InsertedHero(int _heroId)
    {
        foreach (var _item in mItems)
        {
            if (_item == null)
            {
                continue;
            }
            if (_item.selectedHero == _heroId)
            {
                return true;
            }
        }
        return false;
    }
    public void Add(int _heroId)
    {
        // A hero already in a slot is skipped. Otherwise it goes into the first empty slot, and
        // when all five are full it is not placed.
        if (InsertedHero(_heroId))
        {
            return;
        }
        {
            foreach (var _item in mItems)
            {
                if (_item == null)
                {
                    continue;
                }
                if (_item.selectedHero == 0)
                {
                    _item.SetHero(_heroId);
                    _item.UpdateDisplay();
                    return;
                }
            }
        }
    }

    private void UpdateDisplay_AllItems()
    {
        // With an unlockCount of 3, slots 0 to 2 are open and slots 3 and 4 are locked. At 0 the
        // lock flags keep their earlier values.
        if (unlockCount > 0)
        {
            for (int i = 0; i < 5; i++)
            {
                mItems[i].isLock = i < unlockCount ? false : true;
            }
        }

        foreach (var _item in mItems)
        {
            if (_item != null)
            {
                _item.UpdateDisplay();
            }
        }
    }
}
