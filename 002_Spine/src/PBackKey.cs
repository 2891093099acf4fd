/*
 * Sends the Escape key, which is also Android's back button, to the topmost registered close
 * action, or to the quit action when none is registered. Close actions are kept sorted by depth,
 * and the deepest one runs. Pressing the key does not remove an entry, so callers must call
 * RemoveOnClose themselves.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PBackKey : MonoBehaviour
{
    private static PBackKey mIns;
    public static PBackKey ins { get { return mIns; } }

    public System.Action mOnQuit;

    public List<BackInfo> mListOnClose = new List<BackInfo>();

    public static void Create()
    {
        if (mIns != null)
            return;
        
        // The object is not kept across scene loads; OnDestroy clears mIns so that Create can
        // build it again.
        GameObject go = new GameObject("BackKey");
        mIns = go.AddComponent<PBackKey>();
    }

    private void OnDestroy()
    {
        if (mIns == this)
            mIns = null;
    }

    public void SetOnQuit(Action onQuite)
    {
        mOnQuit = onQuite;
    }

    public void AddOnClose(int depth, Action onAction)
    {
        // Each delegate is registered once; a second call with a different depth is ignored.
        for (int i = 0; i < mListOnClose.Count; ++i)
            if (mListOnClose[i].action == onAction)
                return;

        BackInfo info = new BackInfo();
        info.depth = depth;
        info.action = onAction;

        // Inserts before the first entry with a greater depth, so equal depths keep their
        // insertion order: depths 1 and 3 plus a new 3 give 1, 3, new 3.
        int index = mListOnClose.Count;
        for (int i = 0; i < mListOnClose.Count; ++i)
            if (info.depth < mListOnClose[i].depth)
            {
                index = i;
                break;
            }

        mListOnClose.Insert(index, info);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mListOnClose.Count > 0)
            {
                // Runs only the last action, which has the highest depth, and leaves it in the
                // list.
                mListOnClose[mListOnClose.Count - 1].action();
            }
            else
            {
                if (mOnQuit != null)
                    mOnQuit();
            }
        }
    }

    public void RemoveOnClose(Action onAction)
    {
        int index = -1;
        // Scans to the end, so the last match is the one removed.
        for (int i = 0; i < mListOnClose.Count; ++i)
            if (mListOnClose[i].action == onAction)
            {
                index = i;
            }

        if (index != -1)
            mListOnClose.RemoveAt(index);
    }

    public void Clear()
    {
        mOnQuit = null;
        mListOnClose.Clear();
        mListOnClose = new List<BackInfo>();
    }
}
