/*
 * Shows short system messages as stacked popups drawn from an object pool. Init must run before
 * ShowMessage so the pool can create items through MakeItem. Each message pops an item, moves the
 * items already playing one layer down, and keeps at most three on screen by hiding the oldest
 * ones quickly. Items call FinishedItem when their fade ends, which returns them to the pool and
 * drops them from the playing list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiSystemMessage : MonoBehaviour
{
    public static UiSystemMessage ins { get; private set; }

    [Header("바디")]
    public Transform body;

    [Header("아이템")]
    public GameObject resItem;

    PObjPool<UiSystemMessageItem> mObjPool = new PObjPool<UiSystemMessageItem>();

    List<UiSystemMessageItem> mPlayingItems = new List<UiSystemMessageItem>();

    private void Awake()
    {
        ins = this;
        // The template stays hidden; pooled copies are instantiated from it under body.
        resItem.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Init()
    {
        mObjPool.Init(MakeItem, 1,1);
    }

    private UiSystemMessageItem MakeItem()
    {
        GameObject go = Instantiate(resItem, body);
        return go.GetComponent<UiSystemMessageItem>();
    }

    public void ShowMessage(string _msg)
    {
        UiSystemMessageItem item = mObjPool.Pop();
        // A new item always starts at layer 0, and each older item steps down one layer with every
        // newer message.
        item.ShowMessage(_msg, 0, FinishedItem);
        
        for (int i = 0; i < mPlayingItems.Count; i++)
        {
            mPlayingItems[i].LayerDown();
        }
        mPlayingItems.Add(item);

        int closeStartIndex = 0;
        if (mPlayingItems.Count > 2)
        {
            // Example: with four items playing, closeStartIndex is 1, so only item 0, the oldest,
            // gets HideNow. Hidden items stay in the list until their fade finishes.
            closeStartIndex = mPlayingItems.Count - 3;
            for (int i = 0; i < mPlayingItems.Count; i++)
            {
                if (i < closeStartIndex)
                {
                    mPlayingItems[i].HideNow();
                }
            }
        }
        
    }

    public void ShowMessage(eGameMessage _gameMessage)
    {
        ShowMessage(GetMessage(_gameMessage));
    }

    void FinishedItem(UiSystemMessageItem _item)
    {
        mObjPool.Push(_item);
        mPlayingItems.Remove(_item);
    }

    private string GetMessage(eGameMessage _message)
    {
        switch (_message)
        {
            case eGameMessage.SkillFail_NotTarget:
                return DicMsg.ToMsg(20274);
            default:
                // Any message type other than SkillFail_NotTarget falls back to a single general
                // DicMsg message.
                return DicMsg.ToMsg(20142);
        }
    }
}
