/*
 * Pools the flying currency items shown on the menu. Awake builds the pool. GetItemFieldItem pops
 * an item and tracks it as flying, ReleaseItem untracks and returns one, and ForceReleaseItems
 * stops and returns every tracked item at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiFieldItem : MonoBehaviour
{
    public static UiFieldItem ins { get; private set; }

    public GameObject mResItemFieldItem;      //메뉴에 표시될 재화 필드 프리팹

    PObjPool<UiItemFieldItem> mPoolItemFieldItem;

    List<UiItemFieldItem> mFlyingItems = new List<UiItemFieldItem>();

    private void Awake()
    {
        ins = this;
        mResItemFieldItem.SetActive(false);
        Init();
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    /// <summary>
    /// 초기화
    /// - 오브젝트 풀링 관련
    /// </summary>
    void Init()
    {
        if (mPoolItemFieldItem == null)
        {
            mPoolItemFieldItem = new PObjPool<UiItemFieldItem>();
            mPoolItemFieldItem.Init(OnCreateItemFieldItem, 20, 10);
        }
    }

    UiItemFieldItem OnCreateItemFieldItem()
    {
        GameObject _goItem = Instantiate(mResItemFieldItem, transform);
        _goItem.SetActive(false);
        return _goItem.GetComponent<UiItemFieldItem>();
    }
    public UiItemFieldItem GetItemFieldItem()
    {
        UiItemFieldItem _item = mPoolItemFieldItem.Pop();
        mFlyingItems.Add(_item);
        return _item;
    }

    public void ReleaseItem(UiItemFieldItem _item)
    {
        // An item pushed here is dropped from mFlyingItems, so ForceReleaseItems does not push it again.
        mFlyingItems.Remove(_item);
        mPoolItemFieldItem.Push(_item);
    }

    public void ForceReleaseItems()
    {
        for (int i = 0; i < mFlyingItems.Count; i++)
        {
            mFlyingItems[i].ForceStop();
            mPoolItemFieldItem.Push(mFlyingItems[i]);
        }
        // The list is replaced only after the loop, so the index loop walks a list that does not
        // change; items returned here stop being tracked.
        mFlyingItems = new List<UiItemFieldItem>();
    }

}
