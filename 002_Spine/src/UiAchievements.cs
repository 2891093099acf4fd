/*
 * Full-screen achievement list that is loaded on demand. The static In_BringIn instantiates the
 * "ui/UiAchievements" prefab under PUiRoot when no instance exists. It then builds one
 * UiAchievementItem per active achievement, draws each row and moves completed rows to the top.
 * Closing destroys the whole object, clears ins and unloads unused assets, so the next In_BringIn
 * builds a fresh copy. Rows call back into HitItem, and TryAllGain claims every pending reward at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiAchievements : MonoBehaviour
{
    public static UiAchievements ins { get; private set; }



    /// <summary>
    /// Starts as an empty delegate, so Invoke never meets a null event.
    /// </summary>
    public event Action onDissMiss = delegate { };


    private UIPanel mUiPanel;
    public Transform mBody;

    [Header("화이트 블라인드")]
    public GameObject whiteBlind;

    public GameObject mResItem;
    public UIGrid mGrid;
    private List<UiAchievementItem> mItems;

    [Header("스크롤뷰")]
    public UIScrollView scrollView;

    private void Awake()
    {
        ins = this;
        mUiPanel = GetComponent<UIPanel>();

        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);
        whiteBlind.SetActive(true);
        // Awake hides the new instance; In_BringIn_ activates it again.
        gameObject.SetActive(false);
    }

    public static void In_BringIn()
    {

        // When ins is already set, the call does nothing, so only one list exists at a time.
        if (ins == null)
        {
            GameObject _uiObj = Instantiate(Resources.Load<GameObject>("ui/UiAchievements"), PUiRoot.ins.transform);
            ins = _uiObj.GetComponent<UiAchievements>();
            ins.In_BringIn_();
        }

    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    void In_BringIn_()
    {
        gameObject.SetActive(true);

        // The back key is bound to BtnClose at this panel's depth.
        PUi.ins.BackKeyOn(mUiPanel.depth, BtnClose);
        PUi.ins.PlayAudioUiOpen();

        MakeItems();
        UpdateDisplay();
        ItemSort();
    }

    public void DissMiss()
    {
        if (gameObject.activeSelf == true)
        {

            PUi.ins.BackKeyOff(BtnClose);
            PUi.ins.PlayAudioUiClose();

            gameObject.SetActive(false);

            // ins is cleared before the destroy so that later In_BringIn calls load a new
            // instance; onDissMiss fires last, after the object is gone.
            ins = null;

            DestroyImmediate(gameObject);

            Resources.UnloadUnusedAssets();

            onDissMiss.Invoke();
        }

    }



    private void MakeItems()
    {
        // Rows are built only once per instance.
        if (mItems == null)
        {
            // The template row is hidden and moved out of the grid, so Reposition does not lay it
            // out as an entry.
            mResItem.gameObject.SetActive(false);
            mResItem.transform.SetParent(transform);

            mItems = new List<UiAchievementItem>();
            foreach (var _info in DicAchievement.dicData)
            {
                InfoAchievement _data = _info.Value;

                if (_data.active == true)
                {
                    GameObject _uiObj = Instantiate(mResItem, mGrid.transform);
                    _uiObj.SetActive(true);
                    UiAchievementItem _item = _uiObj.GetComponent<UiAchievementItem>();
                    // Init attaches the row's completion handler, and SetInfo then binds the data
                    // that handler compares against.
                    _item.Init();
                    _item.SetInfo(_data, AchievementManager.ins.GetItem(_data.id));
                    // Two-digit names, for example id 7 becomes "07", so alphabetic grid sorting
                    // follows id order up to 99.
                    _uiObj.name = _data.id.ToString("00");
                    mItems.Add(_item);
                }
            }


            mGrid.Reposition();
        }
    }


    private void UpdateDisplay()
    {
        foreach (var _item in mItems)
        {
            _item.UpdateDisplay();
        }
    }

    public void HitItem(UiAchievementItem _item)
    {
        AchievementManager.ins.GainReward(_item.id);
        _item.UpdateDisplay();    
    }


    public void TryAllGain()
    {
        int _result = 0;
        // A non-zero result is shown as the amount of a single Jem reward item. Zero opens a
        // Yes-only message instead.
        _result = AchievementManager.ins.TryAllGain();

        //모든 아이템들 배경 업데이트
        for (int i = 0; i < mItems.Count; i++)
        {
            mItems[i].UpdateDisplay();
        }


        if (_result != 0)
        {
            eGameMessage _msgIndex = eGameMessage.QUEST_GAIN_COMPLETE;
            List<Data_Item> _rewardDatas = new List<Data_Item>();
            _rewardDatas.Add(Data_Item.Make(ItemType.Jem, 0, (BigInt)_result));


            UiItemsGet.ins.In_BringIn(_rewardDatas);
        }
        else
        {
            eGameMessage _msgIndex = eGameMessage.QUEST_GAIN_NOTHING;
            UiAsk.ins.SetInfo_Yes(IxvedexGameMessage.ToMessage(_msgIndex));
            UiAsk.ins.BringIn(null);
        }
    }


    public void BtnClose()
    {
        DissMiss();
    }



    public void ItemSort()
    {
        bool _comp = false;

        // Walking from the last row to the first and moving each completed row to the front keeps
        // completed rows in their list order. With rows A, B and C where A and C are complete, C
        // moves first (C, A, B), then A (A, C, B).
        for (int i = mItems.Count - 1; i >= 0; i--)
        {
            
            if(AchievementManager.IsComplete(mItems[i].id) == true)
            {
                mItems[i].transform.SetAsFirstSibling();
                _comp = true;
            }
        }



        // Once completed rows have been moved, sorting is switched off so Reposition keeps that
        // sibling order; otherwise rows are sorted alphabetically by name.
        if (_comp == true)
        {
            mGrid.sorting = UIGrid.Sorting.None;
            mGrid.Reposition();
        }
        else
        {
            mGrid.sorting = UIGrid.Sorting.Alphabetic;
            mGrid.Reposition();
        }

        if(scrollView == null)
        {
            // Falls back to looking up the scroll view by child name when the field is not
            // assigned.
            scrollView = mBody.Find("[52] ScrollView").GetComponent<UIScrollView>();
        }

        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }
}
