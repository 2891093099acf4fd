/*
 * Shows a picker with five hero slots for dungeon, expedition or PvP teams. BringIn stores the
 * finish callback and unlock count, builds the slots once, empties them, applies the lock flags
 * and then shows the labels for the chosen mode. Heroes enter through Add, which fills the first
 * empty slot, or through Btn_Hero_AutoFill, which clears every slot and calls BtnSelected on the
 * list items from UiHeroPieces. The callback receives nothing, so the caller reads the result with
 * GetSelectedList.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;
using System;

public class UiHeroSelectedBox : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; OnDestroy clears it only if it still points
    /// here. UiHeroSelectedBoxItem writes unlockCount through it after an unlock purchase.
    /// </summary>
    public static UiHeroSelectedBox ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;

    public GameObject autoBattle;

    [Header("-던전 영웅선택")]
    public GameObject forDungeon;
    public UILabel lbDesc_Dungeon;

    [Header("-원정관련")]
    public GameObject forExpedition;
    public UILabel lbDesc;
    public UILabel lbDesc_synergy;
    public UILabel lbDesc_AutoFill;

    [Header("-Pvp 영웅 선택")]
    public GameObject forPvp;
    public UILabel lbDesc_Pvp_1;
    public UILabel lbDesc_Pvp_2;

    public System.Action mOnSelectEnd;
    /// <summary>
    /// Number of leading slots that are open; BringIn sets it and a slot unlock purchase overwrites
    /// it.
    /// </summary>
    public int unlockCount;
    DogamType mDogamType;

    /// <summary>
    /// Clearing mItems makes the first UpdateDisplay build the slots; the body is switched on and
    /// the root hidden so the box stays invisible until BringIn.
    /// </summary>
    void Awake()
    {
        ins = this;
        mItems = null;
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public void BringIn(System.Action _onSelectEnd, int _unlockCount = 5,
                        DogamType dogamType= DogamType.SelectHero_Dungeon)
    {
        mOnSelectEnd = _onSelectEnd;
        gameObject.SetActive(true);

        unlockCount = _unlockCount;

        forExpedition.SetActive(false);
        forDungeon.SetActive(false);
        forPvp.SetActive(false);
        mDogamType = dogamType;

        // Runs before the mode switch, so the slots are already built and emptied when PvP mode
        // restores the saved deck into them.
        UpdateDisplay();

        switch (dogamType)
        {
            case DogamType.SelectHero_Dungeon:
                forDungeon.SetActive(true);
                lbDesc_Dungeon.text = DicMsg.ToMsg(20427);

                autoBattle.gameObject.SetActive(false);
                break;
            case DogamType.SelectHero_Expedition:
                forExpedition.SetActive(true);

                lbDesc_synergy.gameObject.SetActive(true);

                // Expedition mode depends on UiExpeditionInfo.ins existing, because its index
                // chooses the expedition.
                InfoExpedition ie = DicExpedition.GetInfo(UiExpeditionInfo.ins.index);

                lbDesc_synergy.text = DicMsg.ToMsg(20340);
                // Joins the reward hero names with ", " between a prefix and a suffix message;
                // with heroes A and B the text reads prefix + "A, B" + suffix.
                for (int i = 0; i < ie.rewardHeroes.Count; i++)
                {
                    lbDesc_synergy.text += DicMsg.ToMsg(ie.rewardHeroes[i].heroId);
                    if (i < ie.rewardHeroes.Count - 1)
                        lbDesc_synergy.text += ", ";
                }
                lbDesc_synergy.text += DicMsg.ToMsg(20341);
                lbDesc.text = DicMsg.ToMsg(20342);

                lbDesc_AutoFill.text = DicMsg.ToMsg(20426);

                autoBattle.gameObject.SetActive(true);
                break;
            case DogamType.SelectHero_Pvp:
                // 장착중인 영웅 들고오기
                SettingHeros_PreviusHeros();
                forPvp.SetActive(true);
                lbDesc_Pvp_1.text = DicMsg.ToMsg(20524);
                lbDesc_Pvp_2.text = DicMsg.ToMsg(20525);
                autoBattle.gameObject.SetActive(true);
                break;
            // Any other mode keeps all three sections hidden and only clears lbDesc.
            default:
                lbDesc.text = string.Empty;
                break;
        }
    }

    public void DissMiss()
    {
        gameObject.SetActive(false);
    }

    public UiHeroSelectedBoxItem[] mItems;
    /// <summary>
    /// Order matters: the slots must exist before they are cleared, and lock flags are applied to
    /// the emptied slots before they redraw.
    /// </summary>
    void UpdateDisplay()
    {
        MakeItem();
        CleanHero_AllItems();
        UpdateDisplay_AllItems();
    }
    void CleanHero_AllItems()
    {
        foreach (var item in mItems)
        {
            if (item != null)
                item.SetHero(0);
        }
    }

    public void UpdateDisplay_AllItems()
    {
        // With unlockCount 3, slots 0 to 2 are open and slots 3 and 4 are locked; any value of 5
        // or more opens them all. A value of 0 or less leaves the previous lock flags as they
        // were.
        if (unlockCount > 0)
        {
            for (int i = 0; i < 5; i++)
            {
                mItems[i].isLock = i < unlockCount ? false : true;
            }
        }

        foreach (var item in mItems)
        {
            if (item != null)
                item.UpdateDisplay();
        }
    }

    public UIGrid grid;
    public GameObject item;
    /// <summary>
    /// The template object itself becomes slot 0 and four clones become slots 1 to 4, named "0" to
    /// "4"; later calls do nothing once the array exists.
    /// </summary>
    void MakeItem()
    {
        if (mItems == null)
        {
            mItems = new UiHeroSelectedBoxItem[5];
            mItems[0] = item.GetComponent<UiHeroSelectedBoxItem>();

            for (int i = 1; i < 5; i++)
            {
                GameObject itemGo = GameObject.Instantiate(item, grid.transform);
                mItems[i] = itemGo.GetComponent<UiHeroSelectedBoxItem>();
            }

            for (int i = 0; i < 5; i++)
                mItems[i].name = i.ToString();

            grid.Reposition();
        }
    }

    /// <summary>
    /// True when any slot already holds the id; Add uses it to reject duplicates.
    /// </summary>
    bool InsertedHero(int _heroId)
    {
        foreach (var heroItem in mItems)
        {
            if (heroItem == null)
                continue;

            if (heroItem.selectedHero == _heroId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Stops at the first empty slot in order. If that slot is locked, the hero is not placed, even
    /// when a later slot is empty and open.
    /// </summary>
    public void Add(int _heroId)
    {
        if (InsertedHero(_heroId))
            return;
        foreach (var item in mItems)
        {
            if (item == null)
                continue;
            if (item.selectedHero == 0)
            {
                if (item.isLock == false)
                {
                    item.SetHero(_heroId);
                    item.UpdateDisplay();
                }
                return;
            }
        }
    }

    // 장착중인 영웅 들고오기
    void SettingHeros_PreviusHeros()
    {
        // PvP only: each hero list item whose hero id appears in PvpData.myEquipHeros goes through
        // BtnSelected, which restores the equipped deck.
        var itemList = UiHeroPieces.ins.GetmItemHeros();

        for (int i = 0; i < itemList.Count; i++)
        {
            if(itemList[i] != null)
            {
                // 만약 내 덱에 포함되어 있다면
                if(PvpData.myEquipHeros.Contains(itemList[i].infoHero.id) == true)
                {
                    itemList[i].BtnSelected();
                }
            }
        }
    }

    /// <summary>
    /// Empties every slot, gathers the owned heroes into two groups, and then selects them through
    /// each list item's BtnSelected, taking recommended expedition heroes first.
    /// </summary>
    public void Btn_Hero_AutoFill()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].SetHero(0);
            mItems[i].UpdateDisplay();
        }

        var itemList = UiHeroPieces.ins.GetmItemHeros();

        Dictionary<int, SortClass> mapped = new Dictionary<int, SortClass>();
        Dictionary<int, SortClass> temp = new Dictionary<int, SortClass>();

        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].infoHero == null)
                continue;

            if (DataManager.ins.HasHero(itemList[i].infoHero.id) == false)
                continue;

            // PvP teams may reuse heroes that are on the field, training or away on an expedition;
            // the other modes skip these heroes.
            if (mDogamType != DogamType.SelectHero_Pvp)
            {
                if (UnitManager.ins.isPlayerHero_OnField(itemList[i].infoHero.id) == true)
                    continue;

                if (DataManager.ins.isTraining(itemList[i].infoHero.id) == true)
                    continue;

                if (ExpeditionManager.ins.isExpedition(itemList[i].infoHero.id) == true)
                    continue;
            }

            SortClass s = new SortClass();

            // In expedition mode, a hero on the recommended list goes into mapped keyed by star.
            // Every other hero, in every mode, goes into temp keyed by unit rating.
            if (mDogamType == DogamType.SelectHero_Expedition)
            {
                ///원정의 경우 추천영웅을 먼저 넣는다.
                ///조건에 맞는 영웅이 모자랄 경우 그 다음 등급순으로 넣는다.

                var recommendList = ExpeditionManager.ins.Get_Recommend_Expedition_Hero(UiExpeditionInfo.ins.index);
                bool isRecommend = false;
                for (int j = 0; j < recommendList.Count; j++)
                {
                    if (recommendList[j].heroId == itemList[i].infoHero.id)
                    {
                        s.star = DataManager.ins.GetHeroStar(itemList[i].infoHero.id);
                        s.item = itemList[i];
                        mapped.Add(itemList[i].infoHero.id, s);
                        isRecommend = true;
                    }
                }
                if (!isRecommend)
                {
                    s.grade = DataManager.ins.GetUnitRating(itemList[i].infoHero.id);
                    s.item = itemList[i];
                    temp.Add(itemList[i].infoHero.id, s);
                }
            }
            else
            {
                s.grade = DataManager.ins.GetUnitRating(itemList[i].infoHero.id);
                s.item = itemList[i];
                temp.Add(itemList[i].infoHero.id, s);
            }
        }
        // OrderBy is stable and Reverse flips the whole order, so the result is highest first and
        // ties come out in reverse of their collection order. For heroes A=3, B=5, C=3 stars the
        // result is B, C, A.
        mapped = mapped.OrderBy(item => item.Value.star).Reverse().ToDictionary(pair => pair.Key, pair => pair.Value);
        foreach (var element in mapped)
        {
            element.Value.item.BtnSelected();
        }

        // mapped에 있는 갯수 + 칸 수 < 5칸 이면 resume로직 수행
        int resumeCnt = 0;
        // Counts the slots that are still empty and open after the recommended heroes; if none
        // remain, the rating-ordered heroes are not tried.
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i].selectedHero == 0 &&
                mItems[i].isLock == false)
                resumeCnt++;
        }

        if (resumeCnt == 0)
            return;

        // Same ordering as above, by rating. Every remaining hero is offered, and the selection
        // path is left to handle slots that are full or locked.
        temp = temp.OrderBy(item => item.Value.grade).Reverse().ToDictionary(pair => pair.Key, pair => pair.Value);
        foreach (var element in temp)
        {
            element.Value.item.BtnSelected();
        }
    }

    /// <summary>
    /// Only runs the callback; the box stays open until DissMiss is called.
    /// </summary>
    public void BtnSelectEnd()
    {
        if (mOnSelectEnd != null)
        {
            mOnSelectEnd();
        }
    }

    /// <summary>
    /// Hero ids in slot order, skipping empty slots (id 0).
    /// </summary>
    public List<int> GetSelectedList()
    {
        List<int> selectedId = new List<int>();
        foreach (var item in mItems)
        {
            if (item != null)
            {
                if (item.selectedHero != 0)
                    selectedId.Add(item.selectedHero);
            }
        }
        return selectedId;
    }

    /// <summary>
    /// Sort key holder: star is set only for recommended heroes and grade only for the others.
    /// </summary>
    class SortClass
    {
        public int star;
        public int grade;
        public UiItemHeros item;
    }
}
