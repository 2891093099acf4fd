/*
 * Sets the static instance in Awake, finds its child "Lock" and hides it, and clears the instance
 * on destroy only if it is still this one.
 */
using UnityEngine;

public class UiBtnRanking : MonoBehaviour
{
    public static UiBtnRanking ins { get; private set; }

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
