/*
 * Shows a strip of countdown entries for timed shop items while their effects run. Initlize
 * subscribes to the start and end events of ShopItem_BuffAtkUp10.ins and
 * ShopItem_SkillCooldown2.ins, then initializes every entry in listItems. A start event finds the
 * entry whose targetItem matches, brings it in and repositions the grid, and an end event
 * dismisses that entry. TryShowRemain brings in each entry whose item reports it is playing.
 * OnDestroy unsubscribes and clears the static ins if it still points here.
 */
using System.Collections.Generic;
using UnityEngine;


public class UiShopItemRemain : MonoBehaviour
{
    public static UiShopItemRemain ins
    {
        get;
        private set;
    }

    /// <summary>
    /// Guards AddEvent and RevEvent so handlers are attached at most once and removed only while
    /// attached, so repeated Initlize calls do not stack subscriptions.
    /// </summary>
    bool mActiveEvent;

    public UIGrid grid;
    public List<UiShopItemRemainItem> listItems = new List<UiShopItemRemainItem>();

    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        RevEvent();

        if (ins == this)
        {
            ins = null;
        }
    }

    public void Initlize()
    {
        //
        AddEvent();

        //
        foreach (var item in listItems)
        {
            item.Initlize();
        }
    }
    /// <summary>
    /// Both ShopItem_BuffAtkUp10.ins and ShopItem_SkillCooldown2.ins are dereferenced directly
    /// here, so both must exist before Initlize runs.
    /// </summary>
    void AddEvent()
    {
        if (!mActiveEvent)
        {
            mActiveEvent = true;
            //
            ShopItem_BuffAtkUp10.ins.onStart += OnStartBuffAtkUp10;
            ShopItem_BuffAtkUp10.ins.onEnd += OnEndBuffAtkUp10;
            //
            ShopItem_SkillCooldown2.ins.onStart += OnStart_SkillCooldown2;
            ShopItem_SkillCooldown2.ins.onEnd += OnEnd_SkillCooldown2;
        }
    }
    void RevEvent()
    {
        if (mActiveEvent)
        {
            mActiveEvent = false;
            //
            if (ShopItem_BuffAtkUp10.ins != null)
            {
                ShopItem_BuffAtkUp10.ins.onStart -= OnStartBuffAtkUp10;
                ShopItem_BuffAtkUp10.ins.onEnd -= OnEndBuffAtkUp10;
            }
            //
            if (ShopItem_SkillCooldown2.ins != null)
            {
                ShopItem_SkillCooldown2.ins.onStart -= OnStart_SkillCooldown2;
                ShopItem_SkillCooldown2.ins.onEnd -= OnEnd_SkillCooldown2;
            }
        }
    }
    void OnStart_SkillCooldown2()
    {
        var item = GetItem(ItemType.SkillCoolDown2);
        if (item != null)
        {
            item.In_BringIn();
        }

        //
        UpdateGridPosition();
    }
    /// <summary>
    /// Only hides the entry; the grid is repositioned on start events, not here.
    /// </summary>
    void OnEnd_SkillCooldown2()
    {
        var item = GetItem(ItemType.SkillCoolDown2);
        if (item != null)
        {
            item.In_DissMiss();
        }
    }

    void OnStartBuffAtkUp10()
    {
        var item = GetItem(ItemType.BuffAtkUp10);
        if (item != null)
        {
            item.In_BringIn();
        }

        //
        UpdateGridPosition();
    }
    void UpdateGridPosition()
    {
        grid.Reposition();
    }
    void OnEndBuffAtkUp10()
    {
        var item = GetItem(ItemType.BuffAtkUp10);
        if (item != null)
        {
            item.In_DissMiss();
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose targetItem matches, or null when none does.
    /// If two entries share a target, the later one is never returned.
    /// </summary>
    UiShopItemRemainItem GetItem(ItemType _type)
    {
        foreach (var item in listItems)
        {
            if (item.targetItem == _type)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// In_BringIn also accepts an entry already in BRING_IN, so calling this again re-enters that
    /// state for entries that are already shown.
    /// </summary>
    public void TryShowRemain()
    {
        foreach (var item in listItems)
        {
            if (item.CanBringIn())
            {
                item.In_BringIn();
            }
        }
    }
}
