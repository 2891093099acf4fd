/*
 * Reference-counted lock: it stays locked while any MonoBehaviour that called LockBy has not yet
 * called UnLockBy.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PLock
{
    bool mIsLock = false;
    List<MonoBehaviour> mListLocking = new List<MonoBehaviour>();

    public List<MonoBehaviour> GetList_Debug()
    {
        return mListLocking;
    }

    public bool isLock { get { return mIsLock; } }

    public int lockCount { get { return mListLocking.Count; } }

    public void LockBy(MonoBehaviour _go)
    {
        // Each locker counts once; a repeated LockBy from the same owner changes nothing.
        if (!mListLocking.Contains(_go))
        {
            mListLocking.Add(_go);
            mIsLock = true;
        }
    }

    public void UnLockBy(MonoBehaviour _go)
    {
        if (mListLocking.Contains(_go))
        {
            mListLocking.Remove(_go);
        }

        // Unlocking by an owner that never locked still re-checks the count.
        if (mListLocking.Count == 0)
        {
            mIsLock = false;
        }
    }

}
