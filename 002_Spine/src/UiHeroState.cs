/*
 * Shows status cards for the five heroes on the field. Init clones a template into the left grid,
 * and ConnectHeroToItem or SetFieldHero then bind field heroes to cards by slot index.
 * UpdateDisplay refreshes the cards and restarts a realtime loop that redraws upgrade hints every
 * half second. In PvE the loop also switches the all-upgrade button between active and disabled,
 * depending on the level-up lock and the gold available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiHeroState : MonoBehaviour
{
    public static UiHeroState ins {get;private set;}

    public GameObject mResItem;
    public UIGrid mGridLeft;
    public UIGrid mGridRight;
    public GameObject blind;
    public UiHeroState_AllUpgrade mAllUpgrade;

    int mMakkingCount = 5;
    /// <summary>
    /// Filled by Init; every method that indexes it needs Init to have run first.
    /// </summary>
    UiItemHeroState[] mLeftItems = new UiItemHeroState[5];
    bool activeUpgradeGuide;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if(ins == this)
            ins = null;
    }

    public void AllItemClean()
    {
        foreach (var item in mLeftItems)
        {
            if(item != null)
                item.SetHero(null);
        }
    }

    /// <summary>
    /// The template is hidden and five clones are shown, named "00" to "04". The grid is
    /// repositioned before CatchItemPosition so each card records its final place.
    /// </summary>
    public void Init()
    {
        mResItem.SetActive(false);

        for (int i = 0; i < mMakkingCount; i++)
        {
            GameObject item = GameObject.Instantiate(mResItem, mGridLeft.transform);
            item.SetActive(true);
            item.name = i.ToString("00");
            mLeftItems[i] = item.GetComponent<UiItemHeroState>();
        }
        mGridLeft.Reposition();

        for (int i = 0; i < mLeftItems.Length; i++)
            mLeftItems[i].CatchItemPosition();

        if (mAllUpgrade != null)
            mAllUpgrade.Intilize();
    }

    public void UnSelectItem()
    {
        if(UiItemHeroState.selectedItem != null)
            UiItemHeroState.selectedItem.UnSelect();
    }

    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(transform);

        for (int i = 0; i < mLeftItems.Length; i++)
            mLeftItems[i].UpdateDisplay();

        UpdateDisplay_UpgradeGuide();

        // Stopping first keeps a single updater running no matter how often UpdateDisplay is
        // called.
        StopAllCoroutines();
        StartCoroutine(UpgradeAbleGuideUpdater());

        if (mAllUpgrade != null)
            mAllUpgrade.PlayAutoGoldUpdate();
    }

    /// <summary>
    /// Returns the card's slot index, or -1 if the card is not one of the five.
    /// </summary>
    public int GetSlotField(UiItemHeroState _item)
    {
        for (int i = 0; i < mLeftItems.Length; i++)
        {
            if(mLeftItems[i] == _item)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Needs _slot from 0 to 4; when no hero is in that field slot, the card keeps its earlier
    /// hero.
    /// </summary>
    public void ConnectHeroToItem_UpdateDisplay(int _slot)
    {
        HeroUnit hero = UnitManager.ins.GetPlayerHeroOnField()[_slot];
        if (hero != null)
        {
            mLeftItems[_slot].SetHero(hero);
        }
    }

    /// <summary>
    /// Pairs card i with field hero i. Empty field slots are skipped, so their cards are not
    /// cleared here; AllItemClean does that.
    /// </summary>
    public void ConnectHeroToItem()
    {
        HeroUnit[] heroUnits = UnitManager.ins.GetPlayerHeroOnField();

        for (int i = 0; i < mLeftItems.Length; i++)
        {
            if(heroUnits[i] == null)
                continue;

            mLeftItems[i].SetHero(heroUnits[i]); 
        }
    }

    /// <summary>
    /// 플레이어 영웅 유닛을 가진 아이템 찾기
    /// </summary>
    int FindItemLeft(PlayerUnit _playerUnit)
    {
        for (int i = 0; i < mLeftItems.Length; i++)
        {
            if(mLeftItems[i].playerUnit == _playerUnit)
                return i;
        }
        return -1;
    }

    public void BlindPanel(bool _on)
    {
        if(blind.activeSelf != _on)
            blind.SetActive(_on);
    }

    /// <summary>
    /// Uses realtime waits, so the hints keep updating when the game time scale is changed or
    /// paused.
    /// </summary>
    IEnumerator UpgradeAbleGuideUpdater()
    {
        while (true)
        {
            for (int i = 0; i < mLeftItems.Length; i++)
            {
                mLeftItems[i].UpdateDisplay_UpgradeGuide();
            }
            UpdateDisplay_UpgradeGuide();
            
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    public void UpdateByUpgrade()
    {
        for (int i = 0; i < mLeftItems.Length; i++)
        {
            mLeftItems[i].UpdateByAllUpgrade();
        }
    }

    /// <summary>
    /// Does nothing outside PvE. In PvE the button is disabled while the level-up UI is locked, and
    /// otherwise it follows whether the gold covers one all-upgrade step.
    /// </summary>
    void UpdateDisplay_UpgradeGuide()
    {
        if (GameInfo.gameMode == eGameMode.Pve)
        {
            if (GameLock.ins.lock_ui_levelUp.isLock == true)
            {
                activeUpgradeGuide = false;
                mAllUpgrade.SetDisable();
            }
            else if (IxvedexGold.HasGold(LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1()) == true)
            {
                mAllUpgrade.SetActive();
            }
            else
            {
                mAllUpgrade.SetDisable();
            }
        }
    }

    public void UpdateDisplay_FaceGrade()
    {
        for (int i = 0; i < mLeftItems.Length; i++)
        {
            mLeftItems[i].UpdateGrade_Face();
        }
    }

    /// <summary>
    /// First card whose bound unit has this unit code, or null.
    /// </summary>
    public UiItemHeroState GetItem(int _heroId)
    {
        foreach (var item in mLeftItems)
        {
            if(item != null && item.playerUnit != null)
                if(item.playerUnit.unitCode == _heroId)
                    return item;
        }
        return null;
    }

    public void SetFieldHero(PlayerUnit _playerUnit, int _slot)
    {
        mLeftItems[_slot].SetHero(_playerUnit); 
    }
}
