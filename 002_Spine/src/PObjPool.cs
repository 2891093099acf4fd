/*
 * Generic pool that keeps every created item in a list as well as on the free stack. Clean can
 * therefore pass all items, including those handed out by Pop, to the kill action and then start
 * again with empty collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PObjPool<T> where T : class
{
    Func<T> mOnCreateItem;
    Stack<T> mStackPool = new Stack<T>();
    List<T> mListPool = new List<T>();

    int mBaseMakeCnt = 5;
    int mIncreaseMakeCnt = 5;

    public void Init(Func<T> onCreate, int _baseCnt, int _increaseCnt)
    {
        mOnCreateItem = onCreate;

        mBaseMakeCnt = _baseCnt;
        mIncreaseMakeCnt = _increaseCnt;

        MakeItem(mBaseMakeCnt);
    }

    public void Push(T _t)
    {
        mStackPool.Push(_t);
    }

    public T Pop()
    {
        // An empty stack is refilled with mIncreaseMakeCnt new items before popping.
        if (mStackPool.Count == 0)
        {
            MakeItem(mIncreaseMakeCnt);
        }

        T item = null;
        while (true)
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
            T _t = mOnCreateItem();
            // The list tracks ownership. Push adds only to the stack, so items that came from
            // elsewhere are not passed to Clean.
            mListPool.Add(_t);
            mStackPool.Push(_t);
        }
    }

    public void Clean(Action<T> killAction)
    {
        foreach (T t in mListPool)
        {
            killAction(t);
        }
        mStackPool = new Stack<T>();
        mListPool = new List<T>();
    }
}
