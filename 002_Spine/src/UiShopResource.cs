/*
 * Resource shop panel. Awake hides it. In_BringIn and In_DissMiss act only when the current state
 * is NULL, DISS_MISS or BRING_IN: they show and refresh the panel when coming from NULL or
 * DISS_MISS and hide it when leaving BRING_IN. The first UpdateDisplay creates one pack per
 * distinct item_type in DicShopResoucres.dicData, alternating blue and red templates. Every call
 * then refreshes the ad-gold entry and shows the event icon while the current time lies between
 * the two HotTimeEventManager thanks-giving times.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShopResource : MonoBehaviour
{
    public static UiShopResource ins
    {
        get;
        private set;
    }

    PFSM fsm;
    public Transform body;
    public GameObject eventIcon;
    /// <summary>
    /// Set on the first UpdateDisplay so packs are created only once, and later calls never rebuild
    /// them.
    /// </summary>
    bool mInitlized = false;

    public UIGrid grid;
    public GameObject resPackBlue;
    public GameObject resPackRed;

    public UiShopResourceAdsGold uiShopResourceAdsGold;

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

    #region bring in
    public void In_BringIn()
    {
        if (fsm.currentState == EState.NULL
            || fsm.currentState == EState.DISS_MISS
            || fsm.currentState == EState.BRING_IN)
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
    }
    #endregion

    #region dissmiss
    public void In_DissMiss()
    {
        if (fsm.currentState == EState.NULL
            || fsm.currentState == EState.DISS_MISS
            || fsm.currentState == EState.BRING_IN)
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
    }
    #endregion

    public void BtnClose()
    {

    }

    /// <summary>
    /// Odd counts give blue and even counts give red, so with tempList.Count passed in, the first
    /// category is blue, the second red and the third blue.
    /// </summary>
    GameObject GetPack(int _count)
    {
        if (_count % 2 == 1)
        {
            return resPackBlue;
        }

        return resPackRed;
    }
    public void UpdateDisplay()
    {
        //최초 한번만 실행.
        if (mInitlized == false)
        {
            mInitlized = true;

            //
            resPackBlue.gameObject.SetActive(false);
            // Templates are hidden and reparented to this panel so only their clones sit under
            // grid.transform.
            resPackBlue.transform.SetParent(transform);
            //
            resPackRed.gameObject.SetActive(false);
            resPackRed.transform.SetParent(transform);

            // Holds item types that already have a pack, so a repeated type gets no second pack:
            // rows of types A, A, B make two packs, blue for A and red for B.
            List<ItemType> tempList = new List<ItemType>();

            foreach (var item in DicShopResoucres.dicData)
            {
                var _itemType = item.Value.item_type;

                if (tempList.Contains(_itemType) == false)
                {
                    tempList.Add(_itemType);

                    var prefab = GetPack(tempList.Count);
                    var obj = GameObject.Instantiate(prefab, grid.transform);
                    obj.gameObject.SetActive(true);

                    var cmp = obj.GetComponent<UiShopResourcesPack>();

                    // Each pack receives its category and draws itself once here; later
                    // UpdateDisplay calls do not redraw the packs.
                    cmp.SetItemCategory(_itemType);
                    cmp.UpdateDisplay();
                }
            }

            //
            grid.Reposition();
        }

        //
        uiShopResourceAdsGold.UpdateDisplay();

        // Checked only when UpdateDisplay runs, so the icon does not change while the panel stays
        // open across either boundary.
        if (IxvedexCal.IsInTime
            (HotTimeEventManager.ins.ThanksGive_Day_Shop_Start, HotTimeEventManager.ins.ThanksGive_Day_End))
        {
            eventIcon.SetActive(true);
        }
        else
        {
            eventIcon.SetActive(false);
        }
    }
}
