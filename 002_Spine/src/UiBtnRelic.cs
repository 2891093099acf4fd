/*
 * Registers itself as the static instance, hides its child "Lock" on Awake, and clears the
 * instance on destroy only if it is unchanged.
 */
using UnityEngine;

public class UiBtnRelic : MonoBehaviour
{
    public static UiBtnRelic ins { get; private set; }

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
