/*
 * One countdown entry bound to a single timed shop item. Initlize picks the IShopRemainItem source
 * by targetItem and hides the object. In_BringIn shows the entry and starts a coroutine that
 * writes the source's remainTime to lbTime every half second of real time, and In_DissMiss hides
 * it. A PFSM added in Awake tracks the state, and the exit callback registered with BRING_IN stops
 * the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UiShopItemRemainItem : MonoBehaviour
{
    public ItemType targetItem;

    PFSM fsm;
    /// <summary>
    /// 상점에서 가지고 있는 남은시간.
    /// </summary>
    IShopRemainItem mShopRemainItem;

    public UILabel lbTime;

    void Awake()
    {
        fsm = gameObject.AddComponent<PFSM>();
    }

    public void Initlize()
    {
        // Any other target leaves mShopRemainItem null, so CanBringIn returns false for it.
        switch (targetItem)
        {
            case ItemType.BuffAtkUp10:
                mShopRemainItem = ShopItem_BuffAtkUp10.ins;
                break;
            case ItemType.SkillCoolDown2:
                mShopRemainItem = ShopItem_SkillCooldown2.ins;
                break;
            default:
                break;
        }

        //
        gameObject.SetActive(false);
    }

    #region bring in

    public bool CanBringIn()
    {
        if (mShopRemainItem != null)
        {
            return mShopRemainItem.isPlaying;
        }
        return false;
    }
    public void In_BringIn()
    {
        if (fsm.currentState == EState.NULL ||
            fsm.currentState == EState.BRING_IN ||
            fsm.currentState == EState.DISS_MISS)
        {
            fsm.ChangeState(EState.BRING_IN, Out_BringIn);
            //
            gameObject.SetActive(true);
            //
            StartCoroutine(Co_BringIn());
        }
    }
    IEnumerator Co_BringIn()
    {
        while (true)
        {
            // WaitForSecondsRealtime keeps the countdown updating even when Time.timeScale
            // changes.
            lbTime.text = PUtil.FloatToHourMinSec(mShopRemainItem.remainTime);
            //
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }
    void Out_BringIn()
    {
        StopAllCoroutines();
    }
    #endregion

    #region disss miss
    public void In_DissMiss()
    {
        if (fsm.currentState == EState.BRING_IN)
        {
            fsm.ChangeState(EState.DISS_MISS, null);
            //
            gameObject.SetActive(false);            
        }
    }
    #endregion
}
