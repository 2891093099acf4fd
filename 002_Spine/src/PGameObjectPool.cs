/*
 * Stack-based pool of GameObjects built by a caller-supplied factory. Init creates the base batch,
 * and Pop grows the pool by the increase count when it is empty and skips entries that have turned
 * null. Clean hands every pooled object to a kill action.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class PGameObjectPool
{
    Func<GameObject> mOnCreateItem;
    Stack<GameObject> mStackPool = new Stack<GameObject>();

    int mBaseMakeCnt = 5;
    int mIncreaseMakeCnt = 5;

    public void Init(Func<GameObject> onCreate, int _baseCnt, int _increaseCnt)
    {
        mOnCreateItem = onCreate;

        mBaseMakeCnt = _baseCnt;
        mIncreaseMakeCnt = _increaseCnt;

        MakeItem(mBaseMakeCnt);
    }

    public void Push(GameObject _t)
    {
        mStackPool.Push(_t);
    }

    public GameObject Pop()
    {
        if (mStackPool.Count == 0)
        {
            MakeItem(mIncreaseMakeCnt);
        }

        GameObject item = null;
        // Destroyed objects compare equal to null in Unity, so stale entries are discarded here
        // until a live one turns up.
        while (mStackPool.Count > 0)
        {
            item = mStackPool.Pop();
            if (item != null)
                break;
        }

        if (item == null)
        {
            MakeItem(mIncreaseMakeCnt);
            item = mStackPool.Pop();
        }

        return item;
    }

    void MakeItem(int count)
    {
        for (int i = 0; i < count; i++)
        {
            mStackPool.Push(mOnCreateItem());
        }
    }

    public void Clean(Action<GameObject> killAction)
    {
        while (mStackPool.Count > 0)
        {
            killAction(mStackPool.Pop());
        }
    }
}
