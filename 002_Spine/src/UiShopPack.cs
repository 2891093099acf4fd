/*
 * Package shop panel that follows the gem panel's pattern. Awake hides it, In_BringIn activates
 * and refreshes it only when coming from NULL or DISS_MISS, and In_DissMiss hides it only after
 * BRING_IN. UpdateDisplay hides the starter pack entries once StarterPackManager reports a
 * purchase, repositions the grid and refreshes each entry in items.
 */
using System.Collections.Generic;
using UnityEngine;


public class UiShopPack : MonoBehaviour
{
    public static UiShopPack ins
    {
        get;
        private set;
    }

    PFSM fsm;
    public Transform body;

    public UIGrid grid;
    public List<UiShopPackItem> items = new List<UiShopPackItem>();

    void Awake()
    {
        ins = this;
        //
        fsm = gameObject.AddComponent<PFSM>();
        //
        body.gameObject.SetActive(true);
        //
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn()
    {
        fsm.ChangeState(EState.BRING_IN);

        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                //
                gameObject.SetActive(true);
                //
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
        fsm.ChangeState(EState.DISS_MISS);

        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                break;
            case EState.BRING_IN:
                //
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
    public void BtnClose()
    {

    }
    /// <summary>
    /// Only deactivates entries; nothing in this class reactivates them.
    /// </summary>
    void HideStarterPackItem()
    {
        foreach (var item in items)
        {
            if (StarterPackManager.IsStarterPack(item.index))
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The grid is repositioned before the entry refreshes, so entries that
    /// UiShopPackItem.UpdateDisplay hides for their dates are hidden after the layout pass.
    /// </summary>
    public void UpdateDisplay()
    {
        if (StarterPackManager.IsPurchased())
        {
            HideStarterPackItem();
        }

        //
        grid.Reposition();

        foreach (var item in items)
        {
            item.UpdateDisplay();
        }
    }
}
