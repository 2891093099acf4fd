/*
 * Shows the hero list panel, either as a plain collection view or as a picker that fills a
 * selection box for a dungeon, expedition or PVP. Opening runs BringInRoutine, which hooks the
 * position radio group, rebuilds a pooled list of item widgets from DicHero data filtered by
 * position and class, and lets the grid reorder them through CompareItems. Taps come back through
 * SelectedItem, which either opens the hero detail panel or adds the hero to UiHeroSelectedBox.
 * Confirming or cancelling ends in DissMissRoutine, which hands mSelectedHeor to the caller's
 * callback. Per-position "new" marks are kept in mDicMark and pushed to item widgets and position
 * tabs whenever they change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiHeroPieces : MonoBehaviour
{
    public UIPanel       uiPanel;
    public Transform     mBody;
    /// <summary>
    /// Picks the panel's mode; every open path sets it, and BringIn always resets it to Dogam, so a
    /// reopen after a selection session starts in plain list mode.
    /// </summary>
    public DogamType     dogamType = DogamType.Dogam;
    private System.Action<List<int>>    mOnSelecedHero;
    public int           unlockCount;
    /// <summary>
    /// Null while the panel is open; OnSelectEnd fills it from the selection box and BtnCancel sets
    /// an empty list, and DissMissRoutine passes whichever value it holds to mOnSelecedHero.
    /// </summary>
    private List<int>    mSelectedHeor;
    /// <summary>
    /// 0 means the list shows heroes of every position; any other value shows only heroes whose
    /// position equals it. On the first UpdateDisplay_Items it is overwritten with the radio
    /// group's default.
    /// </summary>
    public int           mSelectedPosition = 1;
    public GameObject    resItemHeros;
    public UIGrid        mGrid;
    public UIScrollView  mScrollView;
    /// <summary>
    /// Captured at each list rebuild; CompareItems_Star and CompareItems_Level read it, so it must
    /// be assigned before the grid repositions.
    /// </summary>
    private DogamFilterSet               mLastestFilterSet;
    /// <summary>
    /// Pool of item widgets that only grows. Its index order follows the enumeration of
    /// DicHero.dicData, not the on-screen grid order; slots beyond the current result count keep a
    /// null infoHero and are hidden.
    /// </summary>
    private List<UiItemHeros>            mItemHeros             = new List<UiItemHeros>(); 
    public  UiItemHeros                  mSelectedItem;
    /// <summary>
    /// Makes the first UpdateDisplay_Items take the radio default position and reset the scroll
    /// view once.
    /// </summary>
    public  bool                         mFistRun               = true;
    /// <summary>
    /// Ensures OnChangedItem is subscribed to the radio group only once, however often the panel is
    /// opened.
    /// </summary>
    private bool                         mActiveRadioEvent;
    private PRadioGroup                  mRadioGroup;
    public  Leaf_Scroll_Guide            mLeafScrollGuide;

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy only when it still points at this instance.
    /// </summary>
    public static UiHeroPieces           ins { get; private set; }

    #region 외부에서 마크 관리
    private Dictionary<int, bool>        mMarkPosition          = new Dictionary<int, bool>();
    private Dictionary<int, bool>        mMarkHeros             = new Dictionary<int, bool>();
    /// <summary>
    /// Maps a position to the hero ids marked as new at that position. Ids are never duplicated in
    /// a list, and a key stays in the map after its list is emptied.
    /// </summary>
    private Dictionary<int, List<int>>   mDicMark               = new Dictionary<int, List<int>>();
    #endregion

    /// <summary>
    /// Walks the pool in pool order and returns the first item whose hero is owned and not yet
    /// placed as a player unit, or null when none qualifies; hidden slots are skipped by the null
    /// infoHero check.
    /// </summary>
    public UiItemHeros GetItemPlaceAble()
    {
        foreach (var item in mItemHeros)
        {
            if (item.infoHero == null)
                continue;
            if (UnitManager.ins.IsPlacedPlayer(item.infoHero.id) == false)
            {
                bool ischeck = DataManager.ins.HasHero(item.infoHero.id);
                if (ischeck == true)
                {
                    return item;
                }
            }
        }
        return null;
    }

    private class DataXYUiItemHero
    {
        public float        x;
        public float        y;
        public UiItemHeros  item;
    }

    /// <summary>
    /// Collects active item widgets under the grid and sorts them by y ascending, breaking ties by
    /// x descending. Example: items at (0,0), (100,0) and (0,-100) come out as (0,-100), (100,0),
    /// (0,0).
    /// </summary>
    private List<DataXYUiItemHero> GetSortedList()
    {
        var childs  = mGrid.transform.GetComponentsInChildren<UiItemHeros>(true);
        var list    = new List<DataXYUiItemHero>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].gameObject.activeSelf == true)
            {
                var item = new DataXYUiItemHero();
                item.x    = childs[i].transform.localPosition.x;
                item.y    = childs[i].transform.localPosition.y;
                item.item = childs[i];
                list.Add(item);
            }
        }

        //x,y 포지션 정렬
        list.Sort(delegate(DataXYUiItemHero _a, DataXYUiItemHero _b) {
            //y
            if (_a.y > _b.y) return 1;
            if (_a.y < _b.y) return -1;
            //x
            if (_a.x < _b.x) return 1;
            if (_a.x > _b.x) return -1;
            return 0;
        });
        return list;
    }

    /// <summary>
    /// Walks the sorted list up to _heroID, remembering the last owned hero passed on the way.
    /// Returns _heroID itself when no owned hero precedes it; when _heroID is not in the list at
    /// all, the walk runs to the end and the last owned hero of the whole list is returned.
    /// </summary>
    public int GetLeftHero(int _heroID)
    {
        int result = _heroID;
        var list   = GetSortedList();
        for (int i = 0; i < list.Count; i++)
        {
            UiItemHeros item = list[i].item;
            int heroId       = item.infoHero.id;
            if (heroId == _heroID)
                break;
            bool isHave = DataManager.ins.HasHero(heroId);
            if(isHave)
                result = heroId;
        }
        return result;
    }

    /// <summary>
    /// Returns the first owned hero that follows _heroID in the sorted list; when _heroID is absent
    /// or no owned hero follows it, _heroID is returned unchanged.
    /// </summary>
    public int GetRightHero(int _heroID)
    {
        int result = _heroID;
        var list   = GetSortedList();
        bool isFind= false;
        for (int i = 0; i < list.Count; i++)
        {
            UiItemHeros item = list[i].item;
            int heroId       = item.infoHero.id;
            if(isFind == false && heroId == _heroID)
            {
                isFind = true;
                continue;
            }
            if(isFind == true)
            {
                bool isHave = DataManager.ins.HasHero(heroId);
                if (isHave)
                {
                    result = heroId;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Linear search of the pool by hero id; hidden slots with null infoHero are skipped, and null
    /// is returned on no match.
    /// </summary>
    public UiItemHeros GetItem(int searchId)
    {
        foreach (var item in mItemHeros)
        {
            if (item.infoHero == null)
                continue;
            if (item.infoHero.id == searchId)
            {
                return item;
            }
        }
        return null;
    }


    /// <summary>
    /// First owned hero in pool order (DicHero enumeration order), not the first one shown in the
    /// sorted grid.
    /// </summary>
    public UiItemHeros GetItem_First()
    {
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if (mItemHeros[i].infoHero == null)
                continue;
            if (DataManager.ins.HasHero(mItemHeros[i].infoHero.id) == true)
            {
                return mItemHeros[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the highest and lowest world y over the whole pool, including hidden slots, and
    /// converts the item's height into a scrollbar value. Example: top 10, bottom -30, item at -10
    /// gives (-10 - -30) / 40 = 0.5, so the bar is set to 0.5; an item at the top gives a result of
    /// 1 and a bar value of 0.
    /// </summary>
    public void ScrollTo(UiItemHeros item)
    {
        float top = 0; //가장 높은 y
        float bottom = 0; //가장 낮은 y
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if (i == 0)
            {
                top = mItemHeros[i].transform.position.y;
                bottom = top;
            }
            else if (mItemHeros[i].transform.position.y > top)
            {
                top = mItemHeros[i].transform.position.y;
            }
            else if (mItemHeros[i].transform.position.y < bottom)
            {
                bottom = mItemHeros[i].transform.position.y;
            }
        }

        float itemY = item.transform.position.y;
        itemY -= bottom;
        // With one item, or all items at the same y, top equals bottom and there is nothing to scroll.
        if (top - bottom == 0)
            return;
        float result = itemY / (top - bottom);
        mScrollView.verticalScrollBar.value = 1 - result;
    }


    /// <summary>
    /// Registers the singleton and the grid comparer, hides the item template so only clones are
    /// shown, then deactivates the whole panel one frame later so it starts hidden with ins already
    /// set.
    /// </summary>
    void Awake()
    {
        ins = this;
        Initlize_Grid_CustomSort();
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        resItemHeros.SetActive(false);
        StartCoroutine(DelayHide());
    }
    
    IEnumerator DelayHide()
    {
        yield return null;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// Unlike the other overload, this keeps the previous unlockCount and does not reset the scroll
    /// position.
    /// </summary>
    public void BringInForHeroSelect(System.Action<List<int>> _onSelecteHero, DogamType _type)
    {
        mSelectedHeor  = null;
        dogamType      = _type;
        mOnSelecedHero = _onSelecteHero;
        gameObject.SetActive(true);
        StartCoroutine(BringInRoutine());
    }

    public void BringInForHeroSelect(System.Action<List<int>> _onSelecteHero, int _unlockCount, DogamType _type)
    {
        mSelectedHeor  = null;
        dogamType      = _type;
        mOnSelecedHero = _onSelecteHero;
        gameObject.SetActive(true);
        unlockCount    = _unlockCount;
        mScrollView.ResetPosition();
        StartCoroutine(BringInRoutine());
    }

    public void BringIn()
    {
        mSelectedHeor  = null;
        dogamType      = DogamType.Dogam;
        gameObject.SetActive(true);

        // Only this entry point subscribes to the star-upgrade notice; DissMiss unsubscribes on
        // every close, and removing a handler that was never added is a no-op for C# events.
        NoticeGuide.ins.onChangedCanUpgradeStarHero += OnChangedCanUpgradeStarHero;

        mScrollView.ResetPosition();
        StartCoroutine(BringInRoutine());
    }

    public void DissMiss()
    {
        UiBtnExpedition.ins.isExpeding_Check();
        NoticeGuide.ins.onChangedCanUpgradeStarHero -= OnChangedCanUpgradeStarHero;
        StartCoroutine(DissMissRoutine());
    }

    public void BtnCancel()
    {
        mSelectedHeor = new List<int>();//null이면 취소 했다는 정보대, 리스트는 취소가 아닌 후엔 리스트 리턴
        DissMiss();
    }

    /// <summary>
    /// AddRadioEvent must run before UpdateDisplay, because the first UpdateDisplay_Items reads
    /// mRadioGroup.defaultRadio. Setting runs last so the selection box opens with the mode already
    /// set.
    /// </summary>
    private IEnumerator BringInRoutine()
    {
        AddRadioEvent();
        PUi.ins.PlayAudioUiOpen();
        UpdateDisplay();
        PlayAutoScrollGuide();
        UiInnerTopInfo.Ins.BringIn(GetTitle(), BtnCancel);
        Setting(dogamType);
        yield return null;
    }

    /// <summary>
    /// Opens the selection box with its capacity: 5 for dungeon and PVP, unlockCount for
    /// expedition; Dogam mode opens no box.
    /// </summary>
    void Setting(DogamType _dogamType)
    {
        if (dogamType == DogamType.SelectHero_Dungeon)
        {
            UiHeroSelectedBox.ins.BringIn(OnSelectEnd, 5, DogamType.SelectHero_Dungeon);
        }
        else if (dogamType == DogamType.SelectHero_Expedition)
        {
            UiHeroSelectedBox.ins.BringIn(OnSelectEnd, unlockCount, dogamType);
        }
        else if (dogamType == DogamType.SelectHero_Pvp)
        {
            UiHeroSelectedBox.ins.BringIn(OnSelectEnd, 5, dogamType);
        }
        else if (dogamType == DogamType.Dogam)
        {
        }
    }

    /// <summary>
    /// Reads the box's list and validates it. An empty selection shows a notice and leaves the
    /// panel open. A short team asks Yes/No and closes only on Yes. Otherwise the panel closes and
    /// the list reaches the caller through DissMissRoutine.
    /// </summary>
    private void OnSelectEnd()
    {
        mSelectedHeor = UiHeroSelectedBox.ins.GetSelectedList();
        if (mSelectedHeor == null || mSelectedHeor.Count == 0)
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(DicMsgId.UiHeroPace001));
            UiAsk.ins.BringIn(null);
            return;
        }
        else if (dogamType == DogamType.SelectHero_Expedition &&
            mSelectedHeor.Count < UiHeroSelectedBox.ins.unlockCount)
        {
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(DicMsgId.UiHeroPace004));
            UiAsk.ins.BringIn(OnResult_DungeonPlayWithOutHeroFull);
            return;
        }
        else if (dogamType == DogamType.SelectHero_Dungeon &&
            mSelectedHeor.Count < 5)
        {
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(DicMsgId.UiHeroPace002));
            UiAsk.ins.BringIn(OnResult_DungeonPlayWithOutHeroFull);
            return;
        }
        else if (dogamType == DogamType.SelectHero_Pvp &&
            mSelectedHeor.Count < 5)
        {
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(DicMsgId.UiHeroPace002));
            UiAsk.ins.BringIn(OnResult_DungeonPlayWithOutHeroFull);
            return;
        }
        DissMiss();
    }

    /// <summary>
    /// Any answer other than Yes leaves the panel open so the player can keep choosing.
    /// </summary>
    private void OnResult_DungeonPlayWithOutHeroFull(eAskResult _r)
    {
        if (_r == eAskResult.Yes)
        {
            DissMiss();
        }
    }

    private string GetTitle()
    {
        switch (dogamType)
        {
            //영웅 목록 보기
            case DogamType.Dogam:
                return DicMsg.ToMsg(DicMsgId.UiHeroPace003);
            //영웅 선택
            case DogamType.SelectHero_Dungeon:
            case DogamType.SelectHero_Expedition: 
            case DogamType.SelectHero_Pvp:
                return DicMsg.ToMsg(DicMsgId.UiHeroPace005);
        }
        // Reached for any mode not listed above, giving an empty title.
        return string.Empty;
    }

    /// <summary>
    /// The panel is hidden before the callback runs. The callback fires only in the three selection
    /// modes, so closing from Dogam mode reports nothing; mSelectedHeor is null here when the panel
    /// is closed without OnSelectEnd or BtnCancel having run.
    /// </summary>
    private IEnumerator DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();

        UiInnerTopInfo.Ins.DissMiss(BtnCancel);
        gameObject.SetActive(false);

        //exploreHeroSelectedBox에 대한 처리는 선택된 객체를 호출한 곳에선 OnSelecedHero(list) 처리
        if (dogamType == DogamType.SelectHero_Dungeon ||
            dogamType == DogamType.SelectHero_Expedition ||
            dogamType == DogamType.SelectHero_Pvp)
        {
            UiHeroSelectedBox.ins.DissMiss();
            if (mOnSelecedHero != null)
            {
                mOnSelecedHero(mSelectedHeor);
            }
        }
        yield return null;
    }
    /// <summary>
    /// Items are rebuilt first so the mark and radio refreshes that follow see the current list.
    /// </summary>
    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll(transform);
        UpdateDisplay_Items();
        UpdateNewMarkForPosition();
        UpdateDisplay_Position();
        LeafLocalPlayer.UpdateAll(transform);
    }

    public void UpdateDisplay_Position()
    {
        var itmes = transform.GetComponentsInChildren<PRadio>();
        foreach (var item in itmes)
        {
            item.UpdateDisplay();
        }
    }

    public void ChangedGradeStone()
    {
        if (gameObject.activeSelf == false)
            return;
        LeafLocalPlayer.UpdateAll(transform);
    }

    #region GRID SORTING
    private void Initlize_Grid_CustomSort()
    {
        mGrid.onCustomSort = CompareItems;
    }

    /// <summary>
    /// Chains the comparers until one gives a non-zero result; a negative result places _a first.
    /// Active states (on field, owned, training finished, training, expedition finished, on
    /// expedition) come first, then higher rating, then star and level as the filter dictates, and
    /// finally the id.
    /// </summary>
    private int CompareItems(Transform _a, Transform _b)
    {
        var itemA = _a.GetComponent<UiItemHeros>();
        var itemB = _b.GetComponent<UiItemHeros>();

        int result = 0;
        result = CompareItems_OnField(itemA, itemB);//필드 출전 여부
        if (result == 0) result = CompareItems_Have(itemA, itemB);//가지고 있는지
        if (result == 0) result = CompareItems_Training_End(itemA, itemB);//트래이닝 끝
        if (result == 0) result = CompareItems_Training(itemA, itemB);//트래이닝 중
        if (result == 0) result = CompareItems_Expedition_End(itemA, itemB);//임무 끝
        if (result == 0) result = CompareItems_Expedition(itemA, itemB);//임무
        if (result == 0) result = CompareItems_Grade(itemA, itemB);//영웅 등급(bdc,adv,slv....)
        if (result == 0) result = CompareItems_Star(itemA, itemB);//영웅 등급(1성,2성,3성,4성,5성)
        if (result == 0) result = CompareItems_Level(itemA, itemB);//영움 레벨(1~30)
        if (result == 0) result = CompareItems_Id(itemA, itemB);//id
        return result;
    }

    //별
    private int CompareItems_Star(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        if (mLastestFilterSet.checkedStar != string.Empty) //정렬 필터 등급
        {
            int starA = DataManager.ins.GetHeroStar(_itemA.infoHero.id);
            int starB = DataManager.ins.GetHeroStar(_itemB.infoHero.id);
            if (mLastestFilterSet.checkedStar == "down")
            {
                if (starA > starB) return -1;
                else if (starB > starA) return 1;
                return 0;
            }
            else
            {
                if (starA > starB) return 1;
                else if (starB > starA) return -1;
                return 0;
            }
        }
        return 0;
    }

    //그레이드
    private int CompareItems_Grade(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        // Higher GetUnitRating value always comes first; there is no filter setting for this key.
        int a = DataManager.ins.GetUnitRating(_itemA.infoHero.id);
        int b = DataManager.ins.GetUnitRating(_itemB.infoHero.id);
        if (a > b) return -1;
        else if (b > a) return 1;
        return 0;
    }

    //레벨
    private int CompareItems_Level(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        if (mLastestFilterSet.checkedLevel != string.Empty) //정렬 필터 레벨
        {
            int lvA = DataManager.ins.GetHeroLevel(_itemA.infoHero.id);
            int lvB = DataManager.ins.GetHeroLevel(_itemB.infoHero.id);
            if(mLastestFilterSet.checkedLevel == "down")
            {
                if (lvA > lvB) return -1;
                else if (lvB > lvA) return 1;
                return 0;
            }
            else
            {
                if (lvA > lvB) return 1;
                else if (lvB > lvA) return -1;
                return 0;
            }
        }
        return 0;
    }

    //아이디
    private int CompareItems_Id(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        if (_itemA.infoHero.id > _itemB.infoHero.id) return 1;
        else if (_itemB.infoHero.id > _itemA.infoHero.id) return -1;
        return 0;
    }

    //출전중
    private int CompareItems_OnField(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool onFieldA = DataManager.ins.IsEquipHero(_itemA.infoHero.id);
        bool onFieldB = DataManager.ins.IsEquipHero(_itemB.infoHero.id);
        if (onFieldA && onFieldB == false) return -1;
        else if (onFieldB && onFieldA == false) return 1;
        return 0;
    }
    //보유중
    private int CompareItems_Have(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool haveA = DataManager.ins.HasHero(_itemA.infoHero.id);
        bool haveB = DataManager.ins.HasHero(_itemB.infoHero.id);
        if (haveA && haveB == false) return -1;
        else if (haveB && haveA == false) return 1;
        return 0;
    }
    //트래이닝 완료
    private int CompareItems_Training_End(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool trainingEndA = DataManager.ins.isTrainingEnd(_itemA.infoHero.id);
        bool trainingEndB = DataManager.ins.isTrainingEnd(_itemB.infoHero.id);
        if (trainingEndA && trainingEndB == false) return -1;
        else if (trainingEndB && trainingEndA == false) return 1;
        return 0;
    }
    //트래이닝강화
    private int CompareItems_Training(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool trainingA = DataManager.ins.isTraining(_itemA.infoHero.id);
        bool trainingB = DataManager.ins.isTraining(_itemB.infoHero.id);
        if (trainingA && trainingB == false) return -1;
        else if (trainingB && trainingA == false) return 1;
        return 0;
    }
    //임무 완료
    private int CompareItems_Expedition_End(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool expeditionEndA = ExpeditionManager.ins.isExpedition_End(_itemA.infoHero.id);
        bool expeditionEndB = ExpeditionManager.ins.isExpedition_End(_itemB.infoHero.id);
        if (expeditionEndA && expeditionEndB == false) return -1;
        else if (expeditionEndB && expeditionEndA == false) return 1;
        return 0;
    }
    //임무중
    private int CompareItems_Expedition(UiItemHeros _itemA, UiItemHeros _itemB)
    {
        bool expeditionA = ExpeditionManager.ins.isExpedition(_itemA.infoHero.id);
        bool expeditionB = ExpeditionManager.ins.isExpedition(_itemB.infoHero.id);
        if (expeditionA && expeditionB == false) return -1;
        else if (expeditionB && expeditionA == false) return 1;
        return 0;
    }
    #endregion SORT

    public List<UiItemHeros> GetmItemHeros()
    {
        return mItemHeros;
    }


    /// <summary>
    /// Rebuilds the list in place. Each hero that passes the user, position and class filter is
    /// written into the next pool slot, and a new widget is cloned when the pool runs short.
    /// Leftover slots are cleared and hidden, and the grid is then re-sorted.
    /// </summary>
    public void UpdateDisplay_Items()
    {
        if (mFistRun == true)
        {
            // The radio group's default name must be an integer string, or int.Parse throws.
            mSelectedPosition = int.Parse(mRadioGroup.defaultRadio);
        }

        InfoHero infoHero = null;
        int count         = 0;
        bool isNewAdd     = false;
        // Read before the loop so the class filter and the later grid sort use the same filter
        // set.
        mLastestFilterSet = UiDogamFilter.ins.GetCurrentFilterSet();
        foreach (var kv in DicHero.dicData)
        {
            infoHero = kv.Value;
            //유저가 가질 수 있고, position 적합 시키고, filte class에 대당 가능한 경우
            if(infoHero.forUser && IsCurrentViewPosition(infoHero.position) && mLastestFilterSet.HasClass(infoHero.unit_class))
            {
                if (mItemHeros.Count <= count)
                {
                    isNewAdd = true;
                    AddNewItem();
                }
                if (mItemHeros[count] != null)
                {
                    mItemHeros[count].SetData(infoHero);
                    mItemHeros[count].UpdateDisplay();
                }
                ++count;
            }
        }
        // Slots from count onward held heroes in an earlier, larger result; clearing infoHero
        // keeps lookups and mark updates from matching them.
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if (i >= count)
            {
                mItemHeros[i].SetData(null);
                mItemHeros[i].Hide();
            }
        }
        // Triggers CompareItems on the grid children, which reads the mLastestFilterSet taken
        // above.
        mGrid.Reposition();
        
        if(mFistRun == true)
        {
            mFistRun = false;
            mScrollView.ResetPosition();
        }
        Update_Notice_CanUpgradeStar();
        UpdateNewMarkForItem();
    }

    /// <summary>
    /// The template was deactivated in Awake, so each clone must be activated after it is parented
    /// under the grid.
    /// </summary>
    private void AddNewItem()
    {
        var dumyItem = GameObject.Instantiate(resItemHeros, mGrid.transform);
        dumyItem.SetActive(true);
        mItemHeros.Add(dumyItem.GetComponent<UiItemHeros>());
    }

    /// <summary>
    /// Always stores the position, so a hidden panel picks it up on its next open through
    /// BringInRoutine. With _updateNow false an open panel only records it and does not redraw.
    /// </summary>
    public void SelectedPosition(int _position, bool _updateNow)
    {
        mSelectedPosition = _position;

        if (gameObject.activeSelf == false) //열려진 상태아니면 다음에 열때 리프레쉬
        {
            return;
        }

        if(_updateNow == true)
        {
            UpdateDisplay();
            mScrollView.ResetPosition();
            PlayAutoScrollGuide();
        }
    }

    #region MARK
    /// <summary>
    /// Adds or removes a hero's "new" mark under its position, ignoring duplicate adds and removals
    /// of absent ids. The matching widget is refreshed only when the panel is open and that
    /// position is on screen, but the grid and position tabs are refreshed in every case.
    /// </summary>
    public void NewMark(int _heroID, bool _add)
    {
        int position = IxvedexHero.GetPosition(_heroID);
        if (_add)
        {
            if (mDicMark.ContainsKey(position) == false)
            {
                mDicMark.Add(position, new List<int>());
            }
            if (mDicMark[position].Contains(_heroID) == false)
            {
                mDicMark[position].Add(_heroID);
            }
            if (gameObject.activeSelf == true)
            {
                if (IsCurrentViewPosition(position))
                {
                    UpdateNewMarkForItem(position, _heroID);
                }
            }
        }
        else
        {
            if (mDicMark.ContainsKey(position) && mDicMark[position].Contains(_heroID) == true)
            {
                mDicMark[position].Remove(_heroID);
                if (gameObject.activeSelf == true)
                {
                    if (IsCurrentViewPosition(position))
                    {
                        UpdateNewMarkForItem(position, _heroID);
                    }
                }
            }
        }
        mGrid.Reposition();
        UpdateNewMarkForPosition();
    }
    #endregion

    private bool IsCurrentViewPosition(int _position)
    {
        if (selectedPosition_all || _position == mSelectedPosition)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// False when the position was never marked; otherwise checks that position's id list.
    /// </summary>
    private bool IsMarkedHero(int _position, int _heroId)
    {
        if (mDicMark.ContainsKey(_position) == false)
        {
            return false;
        }
        return mDicMark[_position].Contains(_heroId);
    }
    
    /// <summary>
    /// Inserts or overwrites the flag for the position.
    /// </summary>
    private void AddNewMark_Position(int _position, bool _mark)
    {
        if(mMarkPosition.ContainsKey(_position) == false)
        {
            mMarkPosition.Add(_position, _mark);
        }
        else
        {
            mMarkPosition[_position] = _mark;
        }
    }

    /// <summary>
    /// Inserts or overwrites the flag for the hero.
    /// </summary>
    private void AddNewMark_Hero(int _heroID, bool _mark)
    {
        if (mMarkHeros.ContainsKey(_heroID) == false)
        {
            mMarkHeros.Add(_heroID, _mark);
        }
        else
        {
            mMarkHeros[_heroID] = _mark;
        }
    }

    /// <summary>
    /// Refreshes only the first widget holding _heroId and stops there.
    /// </summary>
    private void UpdateNewMarkForItem(int _position, int _heroId)
    {
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if(mItemHeros[i].infoHero != null)
            {
                int heroId = mItemHeros[i].infoHero.id;
                if (heroId == _heroId)
                {
                    mItemHeros[i].UpdateDisplay();
                    if (IsMarkedHero(_position, heroId))
                    {
                        mItemHeros[i].VisibleMark(true);
                    }
                    else
                    {
                        mItemHeros[i].VisibleMark(false);
                    }
                    return;
                }
            }
        }
    }

    private void Update_Notice_CanUpgradeStar()
    {
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if (mItemHeros[i].infoHero != null)
            {
                mItemHeros[i].UpdateMark();
            }
        }   
    }

    private void UpdateNewMarkForItem()
    {
        for (int i = 0; i < mItemHeros.Count; i++)
        {
            if (mItemHeros[i].infoHero != null)
            {
                int heroId = mItemHeros[i].infoHero.id;
                int position = mItemHeros[i].infoHero.position;         

                if (IsMarkedHero(position, heroId))
                {
                    mItemHeros[i].VisibleMark(true);
                }
                else
                {
                    mItemHeros[i].VisibleMark(false);
                }
            }
            
        }
    }

    private void UpdateNewMarkForPosition()
    {
        var objs = transform.GetComponentsInChildren<Leaf_NewMarkPosition>();
        foreach (var obj in objs)
        {
            obj.UpdateNewMarkPosition();
        }
    }

    //position : 0 -> all
    public bool IsMarkedPosition(int _position)
    {
        if (_position == 0)
        {
            bool result = false;
            foreach (var kv in mDicMark)
            {
                if(kv.Value.Count > 0)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        if (mDicMark.ContainsKey(_position) == false)
        {
            return false;
        }

        if (mDicMark[_position].Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The arguments are not used; every change triggers a full re-sort and a refresh of all tabs
    /// and upgrade notices.
    /// </summary>
    private void OnChangedCanUpgradeStarHero(int _position, int _heroId)
    {
        mGrid.Reposition();
        UpdateNewMarkForPosition();
        Update_Notice_CanUpgradeStar();

    }

    /// <summary>
    /// Clears the hero's new mark and upgrade notice the same way a Dogam tap does, but without
    /// closing the panel or opening the detail view.
    /// </summary>
    public void Tutorial_SelectHero(int _heroId)
    {
        NewMark(_heroId, false);
        NoticeGuide.ins.RevCanUpgradeStarHero(_heroId);
        UiBtnPiece.ins.HideNewMark();
    }

    /// <summary>
    /// Unowned heroes are ignored in every mode. Dogam mode closes this panel and opens the hero
    /// detail view, whose close callback reopens this panel through BringIn. The dungeon mode
    /// rejects banned positions, heroes on expedition and heroes in training; the expedition mode
    /// rejects heroes on expedition, heroes already spawned as player units and heroes in training;
    /// PVP only requires ownership.
    /// </summary>
    public void SelectedItem(UiItemHeros _item)
    {
        if (dogamType == DogamType.Dogam)
        {
            bool isHave = DataManager.ins.HasHero(_item.infoHero.id);
            if (isHave)
            {
                mSelectedItem = _item;
                NewMark(mSelectedItem.infoHero.id, false);
                NoticeGuide.ins.RevCanUpgradeStarHero(mSelectedItem.infoHero.id);
                UiBtnPiece.ins.HideNewMark();
                DissMiss();
                UiHeroDetail.ins.SetHero(mSelectedItem.infoHero.id);
                UiHeroDetail.ins.BringIn(()=> { BringIn(); });
            }
            return;
        }
        else if (dogamType == DogamType.SelectHero_Dungeon)
        {
            bool isHave = DataManager.ins.HasHero(_item.infoHero.id);
            if (isHave)
            {
                var position = _item.infoHero.position;
                //금지 position이면
                if(DungeonManager.IsBanPositionForCurrentDungeon(position))
                {
                    return;
                }
                //임무 수행중이면 선택 불가
                if(ExpeditionManager.ins.isExpedition(_item.infoHero.id) == true)
                {
                    return;
                }
                //info 수행중ㅇ히면 선택불가
                if (DataManager.ins.isTraining(_item.infoHero.id) == true)
                {
                    return;
                }
                UiHeroSelectedBox.ins.Add(_item.infoHero.id);

            }
        }
        else if (dogamType == DogamType.SelectHero_Expedition)
        {
            bool isHave = DataManager.ins.HasHero(_item.infoHero.id);
            if (isHave)
            {
                //info 수행중ㅇ히면 선택불가
                if (ExpeditionManager.ins.isExpedition(_item.infoHero.id) == true)
                {
                    return;
                }

                //info 수행중ㅇ히면 선택불가
                var unitHero = UnitManager.ins.GetPlayerHero(_item.infoHero.id);
                if (unitHero != null)
                {
                    return;
                }

                //info 수행중ㅇ히면 선택불가
                if (DataManager.ins.isTraining(_item.infoHero.id) == true)
                {
                    return;
                }
                UiHeroSelectedBox.ins.Add(_item.infoHero.id);
                
            }
        }
        else if (dogamType == DogamType.SelectHero_Pvp)
        {
            bool isHave = DataManager.ins.HasHero(_item.infoHero.id);
            if (isHave)
            {
                UiHeroSelectedBox.ins.Add(_item.infoHero.id);
            }
        }
        else
        {

        }
    }

    #region radio
    /// <summary>
    /// mRadioGroup stays null until this first runs, so SelectPosition does nothing before the
    /// first open.
    /// </summary>
    public void AddRadioEvent()
    {
        if (mActiveRadioEvent == false)
        {
            mRadioGroup = transform.GetComponentInChildren<PRadioGroup>();
            mRadioGroup.onChanged += OnChangedItem;
            mActiveRadioEvent = true;
        }
    }

    /// <summary>
    /// Radio names "0" to "4" are position numbers and redraw the list immediately; "filter" and
    /// any other name are ignored.
    /// </summary>
    private void OnChangedItem(string _itemName)
    {
        switch (_itemName)
        {
            case "0":
            case "1":
            case "2":
            case "3":
            case "4":
                SelectedPosition(int.Parse(_itemName), true);
                break;
            case "filter":
                break;
        }
    }
    #endregion

    public void UpdateSelectedItem()
    {
        if(mSelectedItem != null)
        {
            mSelectedItem.UpdateDisplay();
        }
    }

    public void SoldSelectedItem_Update()
    {
        if (mSelectedItem != null)
        {
            mSelectedItem.UpdateDisplay();
        }
    }

    /// <summary>
    /// Refreshes every visible widget holding the hero, not only the first.
    /// </summary>
    public void UpdateSlot(int _heroId)
    {
        foreach (var item in mItemHeros)
        {
            if (item.infoHero != null && item.infoHero.id == _heroId)
            {
                item.UpdateDisplay();
            }
        }
    }

    public void SelectPosition(string _name)
    {
        if(mRadioGroup != null)
        {
            mRadioGroup.Select(_name);
        }
    }

    /// <summary>
    /// True only for position 0, the all-positions view.
    /// </summary>
    bool selectedPosition_all
    { 
        get
        {
            if(mSelectedPosition == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The scroll guide plays only in the all-positions view and is stopped for a single position.
    /// </summary>
    void PlayAutoScrollGuide()
    {
        if (mSelectedPosition == 0)
        {
            mLeafScrollGuide.Play();
        }
        else
        {
            mLeafScrollGuide.Stop();
        }
    }

    public void BtnCallFilter()
    {
        UiDogamFilter.ins.BringIn();
    }
}
