/*
 * Gem shop panel. Awake records the static instance, adds a PFSM and activates body, then
 * deactivates the whole panel so it stays hidden until In_BringIn. In_BringIn and In_DissMiss
 * change the state and then act on the previous state. The panel is activated and refreshed only
 * when coming from NULL or DISS_MISS, and deactivated only when leaving BRING_IN. UpdateDisplay
 * builds one entry per DicShopJem record on its first call and refreshes every entry on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShopJem : MonoBehaviour
{
    public static UiShopJem ins
    {
        get;
        private set;
    }

    PFSM fsm;
    public Transform body;
    bool mInitlized = false;

    public GameObject resItem;
    public UIScrollView scrollview;
    public UIGrid grid;
    List<UiShopJemItem> mItems;

    void Awake()
    {
        ins = this;
        //
        fsm = gameObject.AddComponent<PFSM>();
        //
        body.gameObject.SetActive(true);
        //
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn()
    {
        // The switch reads preState after the change, so a second BRING_IN while the panel is
        // already shown does nothing.
        fsm.ChangeState(EState.BRING_IN);

        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                //
                gameObject.SetActive(true);
                //
                UpdateDisplay();
                break;
            case EState.BRING_IN:
                break;
            default:
                break;
        }
    }
    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS);

        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                break;
            case EState.BRING_IN:
                //
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
    public void BtnClose()
    {

    }

    public void UpdateDisplay()
    {
        if (mInitlized == false)
        {
            mInitlized = true;

            // The template is hidden and reparented to this panel, and only its clones placed
            // under grid.transform are shown.
            resItem.gameObject.SetActive(false);
            resItem.transform.SetParent(transform);

            mItems = new List<UiShopJemItem>();

            // Entries are created in the dictionary's enumeration order, and GetAdsItem depends on
            // that order for index 0.
            foreach (var item in DicShopJem.dicData)
            {
                var obj = GameObject.Instantiate(resItem, grid.transform);
                obj.SetActive(true);

                var cmp = obj.GetComponent<UiShopJemItem>();
                mItems.Add(cmp);

                cmp.SetInfo(item.Value);
            }

            grid.Reposition();
            scrollview.ResetPosition();

        }

        foreach (var item in mItems)
        {
            item.UpdateDisplay();
        }
    }

    /// <summary>
    /// 광고 보고 다이아 받기 아이템의 정보.
    /// </summary>
    public UiShopJemItem GetAdsItem()
    {
        // Requires a prior UpdateDisplay call, because mItems is null until then; an empty table
        // leaves no item at index 0.
        return mItems[0];
    }
}
