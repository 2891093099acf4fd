/*
 * Publishes itself as the static instance and hides its child "Lock" on Awake; OnDestroy clears
 * the instance only if it still points here.
 */
using DG.Tweening;
using UnityEngine;

public class UiBtnQuest : MonoBehaviour
{
    public static UiBtnQuest ins { get; private set; }

    public GameObject isLock;

    void Awake()
    {
        ins = this;

        isLock = transform.Find("Lock").gameObject;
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
