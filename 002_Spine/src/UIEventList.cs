/*
 * A singleton pop-up that marks completed event days and hands out a grade-up-stone reward. Awake
 * shows the body, hides every completion mark and deactivates the window until BringIn. BringIn
 * registers the back blind and back key with BtnClose and starts Co_DataCheck. That coroutine
 * refreshes the marks at once, then every 60 real seconds until the event end time passes.
 * DissMiss and BtnClose both stop it, unregister the blind and key, and hide the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEventList : MonoBehaviour
{
    public static UIEventList ins { get; private set; }

    public UIPanel uiPanel;
    public Transform mBody;

    public GameObject[] CompleteChecks;

    private Coroutine coroutine;

    private void Awake()
    {
        ins = this;
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        for(int i = 0; i < CompleteChecks.Length; i++)
        {
            CompleteChecks[i].SetActive(false);
        }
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
        PUi.ins.BackBlindOn(transform, BtnClose, true);
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);

        BringInRoutine();
    }
    public void DissMiss()
    {
        DissMissRoutine();
    }
    public void BtnClose()
    {
        DissMissRoutine();
    }

    void BringInRoutine()
    {
        coroutine=StartCoroutine(Co_DataCheck());
    }

    void DissMissRoutine()
    {
        // The coroutine is null if the window has never been opened.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        for (int i = 0; i < HotTimeEventManager.ins.event_days.Count; i++)
        {
            // Only the first five event days get a mark; with seven days, indices 0 to 4 are shown
            // and the rest are skipped.
            if (i >= 5)
            {
                break;
            }
            CompleteChecks[i].SetActive(true);
        }

        // When AddData returns true, the same marks are shown again with their "play" animation
        // trigger, and the reward coroutine is queued.
        if (HotTimeEventManager.ins.AddData())
        {
            for (int i = 0; i < HotTimeEventManager.ins.event_days.Count; i++)
            {
                if (i >= 5)
                {
                    break;
                }
                CompleteChecks[i].SetActive(true);
                CompleteChecks[i].GetComponent<Animator>().SetTrigger("play");
            }
            // Runs on PUi, so closing this window before the pop-up it waits for keeps the reward.
            PUi.ins.StartCoroutine(CoItemReward());
        }
    }

    IEnumerator Co_DataCheck()
    {
        UpdateDisplay();
        while (true)
        {
            yield return new WaitForSecondsRealtime(60f);
            if (IxvedexCal.IsEndTime(HotTimeEventManager.ins.ThanksGive_Day_End))
            {
                yield break;
            }
            
            UpdateDisplay();
        }
    }

    IEnumerator CoItemReward()
    {
        // Waits until the item pop-up is no longer active in the hierarchy, so it is free to show
        // this reward.
        yield return new WaitUntil(() =>
        {
            return !UiItemsGet.ins.gameObject.activeInHierarchy;
        }
        );

        var _listNewItems = new List<Data_Item>();

        // The reward is 300 stones per event day in the list, so three days give 900, and the same
        // amount is shown in the pop-up.
        DataManager.ins.PlusGradeStone(300*HotTimeEventManager.ins.event_days.Count);
        _listNewItems.Add(Data_Item.Make(ItemType.GradeUpStone, 0, 300 * HotTimeEventManager.ins.event_days.Count));

        UiItemsGet.ins.In_BringIn(_listNewItems);
    }

}
