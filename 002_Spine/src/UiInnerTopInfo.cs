/*
 * Top bar for inner screens that keeps a stack of exit callbacks, one per opener. BringIn
 * activates the bar and hooks the back key on first use, pushes the callback if absent and sets
 * the title. TryClose runs the newest callback, and DissMiss removes one and hides the bar once
 * the stack is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UiInnerTopInfo : MonoBehaviour
{
    public static UiInnerTopInfo Ins { get; private set; }

    public Transform mBody;

    public UIPanel uiPanel;

    public UILabel lbTitle;

    List<Action> mExitStack = new List<Action>();

    void Awake()
    {
        Ins = this;

        mBody.gameObject.SetActive(true);

        // Starts hidden until BringIn activates it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (Ins == this)
            Ins = null;
    }

    public void BringIn(string _title, Action _onExit)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            PUi.ins.BackKeyOn(uiPanel.depth, TryClose);
        }

        if (!mExitStack.Contains(_onExit))
        {
            mExitStack.Add(_onExit);
        }

        SetTitle(_title);

        LeafLocalPlayer.UpdateAll(transform);
    }

    public void SetTitle(string _title)
    {
        lbTitle.text = _title;
    }

    public void TryClose()
    {
        if (mExitStack.Count == 0)
        {
            return;
        }

        // The top callback is run but not removed; it stays until DissMiss is called with it.
        var _onExit = mExitStack[mExitStack.Count - 1];
        if (_onExit != null)
            _onExit();
    }

    public void DissMiss(Action _onExit)
    {
        if (mExitStack.Contains(_onExit))
        {
            mExitStack.Remove(_onExit);
        }

        if (mExitStack.Count == 0)
        {
            PUi.ins.BackKeyOff(TryClose);
            gameObject.SetActive(false);
        }
    }
}
