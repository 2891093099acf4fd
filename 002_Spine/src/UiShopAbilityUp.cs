/*
 * Shows the ability-up tab of the shop as a singleton sub-panel that UiShop toggles. Bringing it
 * in from a hidden state activates it and refreshes each UiShopAbilityUpPack, and each pack clones
 * the blue or red item template kept here. A repeated bring-in does nothing, and dismissing only
 * deactivates the object.
 */
using UnityEngine;

public class UiShopAbilityUp : MonoBehaviour
{
    PFSM fsm;
    public Transform body;

    public static UiShopAbilityUp ins
    {
        get;
        private set;
    }


    void Awake()
    {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    public void In_BringIn()
    {
        fsm.ChangeState(EState.BRING_IN, null);
        // Only a real opening from NULL or DISS_MISS refreshes the packs; bringing in an already
        // shown panel changes nothing.
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                gameObject.SetActive(true);
                UpdateDisplay();
                break;
            case EState.BRING_IN:
                break;
            default:
                break;
        }
    }
    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, null);
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                break;
            case EState.BRING_IN:
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
    public UiShopAbilityUpPack[] listPack;

    public GameObject resItemBlue;
    public GameObject resItemRed;

    public void BtnClose()
    {

    }
    void UpdateDisplay()
    {
        // The templates are hidden and parented to this panel so they do not appear as entries
        // themselves; the packs clone them with Instantiate.
        if (resItemBlue.activeSelf)
        {
            resItemBlue.SetActive(false);
            resItemBlue.transform.SetParent(transform);
        }

        if (resItemRed.activeSelf)
        {
            resItemRed.SetActive(false);
            resItemRed.transform.SetParent(transform);
        }

        foreach (UiShopAbilityUpPack pack in listPack)
        {
            pack.UpdateDisplay();
        }
    }
}
