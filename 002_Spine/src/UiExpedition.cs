/*
 * The expedition map window. Awake collects a Leaf_Expedition_Item from each child of the grid, in
 * child order. BringIn shows the window, claims the back key, opens the top info bar and fills the
 * map items. It also starts a once-a-second check that refills the items when any stored end time
 * has passed. DissMiss stops that check, refreshes the expedition button and closes. The two All_
 * methods gather every finished expedition and hand the list to ExpeditionManager, or show a
 * notice when none is finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class UiExpedition : MonoBehaviour
{
    public static UiExpedition ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;
    public Transform grid;
    public List<Leaf_Expedition_Item> items;

    private Coroutine timer_coroutine;

    private void Awake()
    {
        ins = this;

        for (int i = 0; i < grid.childCount; i++)
        {
            items.Add(grid.GetChild(i).GetComponent<Leaf_Expedition_Item>());
        }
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

    public void BringIn()
    {
        gameObject.SetActive(true);
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.PlayAudioUiOpen();

        UiInnerTopInfo.Ins.BringIn(DicMsg.ToMsg(20412), BtnClose);

        StartCoroutine(BringInRoutine());
        timer_coroutine = StartCoroutine(Co_ExpeditionCheck());
    }
    public void DissMiss()
    {
        if (timer_coroutine != null)
        {
            StopCoroutine(timer_coroutine);
        }

        UiBtnExpedition.ins.isExpeding_Check();
        PUi.ins.PlayAudioUiClose();
        UiInnerTopInfo.Ins.DissMiss(BtnClose);
        // The guard keeps BackKeyOff and deactivation from running when the window is already
        // hidden; the steps above it still run.
        if (gameObject.activeSelf == true)
        {
            PUi.ins.BackKeyOff(BtnClose);
            PUi.ins.PlayAudioUiClose();
            gameObject.SetActive(false);
        }
    }

    public void BtnClose()
    {
        DissMiss();
    }
    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        SetMapItems();
        yield return null;
    }

    public void SetMapItems()
    {
        // Map items unlock with rebirths: a rebirthCount of 7 runs i from 0 to 2 and sets items 1
        // to 3. A count below 5 sets none, and the loop stops at the end of the list.
        for (int i = 0; i <= DataManager.ins.rebirthCount - 5; i++)
        {
            if (items.Count == i)
            {
                break;
            }
            items[i].SetItem(i + 1);
            
        }
    }

    IEnumerator Co_ExpeditionCheck()
    {
        while (true)
        {
            foreach (var item in DataManager.ins.dic_expedition_endTime)
            {
                // An end time at or before now keeps matching on every later tick, so once an
                // expedition has finished the items are refilled each second, once per finished
                // entry.
                if (DateTime.Compare(item.Value, PRealDate.Time) <= 0)
                {
                    SetMapItems();
                }
            }
            yield return new WaitForSecondsRealtime(1);
        }
    }

    public void All_RestartExpedition()
    {
        List<int> _result = new List<int>();
        foreach (var item in DataManager.ins.dic_expedition_endTime)
        {
            // A remaining time of zero or less counts as finished; only those keys are collected.
            if ((item.Value - PRealDate.Time).TotalSeconds <= 0)
            {
                _result.Add(item.Key);
            }
        }
        if (_result.Count == 0)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20422));
            UiAsk.ins.BringIn(
                (_askResult) =>
                {

                });
            return;
        }
        else
        {
            ExpeditionManager.ins.Expedition_All_Restart(_result);
        }
    }
    public void All_CompleteExpedition()
    {
        List<int> _result = new List<int>();
        foreach (var item in DataManager.ins.dic_expedition_endTime)
        {
            if ((item.Value - PRealDate.Time).TotalSeconds <= 0)
            {
                _result.Add(item.Key);
            }
        }
        if (_result.Count == 0)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20422));
            UiAsk.ins.BringIn(
                (_askResult) =>
                {

                });
            return;
        }
        else
        {
            ExpeditionManager.ins.Expedition_All_Complete(_result);
        }
    }
}
