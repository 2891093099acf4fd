/*
 * Shows the auto tab of the shop as a singleton sub-panel that UiShop toggles. On its first
 * display it builds one UiShopAutoPack for each distinct item_type found in DicShopAuto.dicData,
 * alternating blue and red pack templates, and lays them out in a grid. Later displays do nothing.
 * Bring-in and dismiss act only while the state machine is in NULL, DISS_MISS or BRING_IN.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShopAuto : MonoBehaviour
{
    PFSM fsm;
    public Transform body;

    public static UiShopAuto ins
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
        // Any other current state leaves the call without effect.
        if (fsm.currentState == EState.NULL || fsm.currentState == EState.DISS_MISS || fsm.currentState == EState.BRING_IN)
        {
            fsm.ChangeState(EState.BRING_IN, null);
            switch (fsm.preState)
            {
                case EState.NULL:
                case EState.DISS_MISS:
                    gameObject.SetActive(true);
                    UpdateDisplay();
                    break;
                case EState.BRING_IN:
                    break;
            }
        }
        else
        {

        }
    }
    public void In_DissMiss()
    {
        if (fsm.currentState == EState.NULL || fsm.currentState == EState.DISS_MISS || fsm.currentState == EState.BRING_IN)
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
            }
        }
        else
        {

        }
    }
    public UIGrid grid;

    public GameObject resPackBlue;
    public GameObject resPackRed;
    public void BtnClose()
    {

    }

    GameObject GetPack(int _count)
    {
        // Odd counts take the blue template and even counts the red one: the first distinct type
        // is blue, the second red, the third blue again.
        if (_count % 2 == 1)
        {
            return resPackBlue;
        }
        else
        {
            return resPackRed;
        }
    }

    bool mInitlized;
    public void UpdateDisplay()
    {
        if (mInitlized == false)
        {
            mInitlized = true;
            resPackBlue.gameObject.SetActive(false);
            resPackBlue.transform.SetParent(this.transform);
            resPackRed.gameObject.SetActive(false);
            resPackRed.transform.SetParent(this.transform);

            // Tracks the item types that already have a pack, so several offers of one type share
            // a single pack.
            List<ItemType> alreadyMade = new List<ItemType>();
            foreach (var info in DicShopAuto.dicData)
            {
                ItemType type = info.Value.item_type;
                if (alreadyMade.Contains(type) == false)
                {
                    alreadyMade.Add(type);
                    // The count after Add is the 1-based position of this pack, which picks its
                    // colour.
                    GameObject res = GetPack(alreadyMade.Count);
                    GameObject go = Instantiate(res, grid.transform);
                    go.gameObject.SetActive(true);
                    UiShopAutoPack pack = go.GetComponent<UiShopAutoPack>();
                    pack.SetItemCategory(type);
                    pack.UpdateDisplay();
                }
            }
            // Repositions once, after all packs have been added.
            grid.Reposition();
        }
    }
}
