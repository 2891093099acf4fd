/*
 * Keeps a badge object in step with a shop category's free or ad reward. UpdateDisplay restarts a
 * coroutine that sets target active once per real-time second, using DataManager flags chosen by
 * noticeType. A type with no case ends the coroutine on its first pass and leaves target
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShopMenuNotice : MonoBehaviour
{
    public UiShopMenuType noticeType;
    public GameObject target;

    public void UpdateDisplay()
    {
        // Stopping first keeps at most one polling coroutine running on this component.
        StopAllCoroutines();
        StartCoroutine(Co_Notice());
    }

    IEnumerator Co_Notice()
    {
        while (true)
        {
            switch (noticeType)
            {
                case UiShopMenuType.Package:
                    // For Package, the badge shows when either the free normal pack or the free
                    // hero pack is available.
                    if (DataManager.ins.dataFirstPurchase.hasFreeNormalPack)
                    {
                        target.SetActive(true);
                    }
                    else if (DataManager.ins.HasFree_Package_HeroGet())
                    {
                        target.SetActive(true);
                    }
                    else
                    {
                        target.SetActive(false);
                    }
                    break;
                case UiShopMenuType.AbilityUp:
                    if (DataManager.ins.isReadyAds_gameSpeed2)
                    {
                        target.SetActive(true);
                    }
                    else
                    {
                        target.SetActive(false);
                    }
                    break;
                case UiShopMenuType.Resource:
                    if (DataManager.ins.isReadyAds_gold)
                    {
                        target.SetActive(true);
                    }
                    else
                    {
                        target.SetActive(false);
                    }
                    break;
                default:
                    yield break;
            }

            //
            yield return new WaitForSecondsRealtime(1.0F);
        }
    }
}
