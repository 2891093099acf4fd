/*
 * Registers a static instance and hides a "Lock" object that sits beside this button under its
 * parent, not among its children; OnDestroy clears only its own instance.
 */
using DG.Tweening;
using UnityEngine;

public class UiBtnRebirth : MonoBehaviour
{
    public static UiBtnRebirth ins { get; private set; }

    public GameObject isLock;

    void Awake()
    {
        ins = this;

        isLock = transform.parent.Find("Lock").gameObject;
        isLock.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}
