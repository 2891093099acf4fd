/*
 * Keeps a blind up while at least one owner object holds it. BringIn activates the blind and
 * registers a back-key handler when it is first shown, then records the owner. DissMiss removes
 * that owner, and once none remain it unregisters the handler and hides the blind. Owners are kept
 * without duplicates, so each owner needs one DissMiss however many times it called BringIn.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiSuperBlind : MonoBehaviour
{
    public UIPanel uiPanel;

    public static UiSuperBlind ins { get; private set; }

    // body
    public Transform mBody;

    // data
    List<GameObject> mKeys = new List<GameObject>();

    private void Awake()
    {
        ins = this;

        mBody.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void BringIn(GameObject _go)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            PBackKey.ins.AddOnClose(uiPanel.depth, BtnCancel);
        }
        AddKey(_go);
    }
    public bool IsOnwer(GameObject _onwer)
    {
        return mKeys.Contains(_onwer);
    }

    public void DissMiss(GameObject _go)
    {
        RevKey(_go);

        // A DissMiss for an owner that is not recorded still reaches this check, and hides the
        // blind if no owners are left.
        if (KeyCount() <= 0)
        {
            // The handler is removed only while PBackKey.ins exists.
            if (PBackKey.ins != null)
            {
                PBackKey.ins.RemoveOnClose(BtnCancel);
            }
            gameObject.SetActive(false);
        }
    }

    public void BtnCancel()
    {

    }

    int KeyCount()
    {
        return mKeys.Count;
    }
    void AddKey(GameObject _go)
    {
        if (mKeys.Contains(_go))
        {
            return;
        }
        mKeys.Add(_go);
    }
    void RevKey(GameObject _go)
    {
        if (!mKeys.Contains(_go))
        {
            return;
        }
        mKeys.Remove(_go);
    }
}
