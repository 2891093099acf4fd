/*
 * Lists the ability-up offers of one itemType in a grid, building the item widgets on the first
 * UpdateDisplay and refreshing them on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShopAbilityUpPack : MonoBehaviour
{
    public ItemType itemType;
    List<UiShopAbilityUpPackItem> mListItems = new List<UiShopAbilityUpPackItem>();
    GameObject mHoldItemBlueOrRed;
    public UIGrid grid;
    public void UpdateDisplay()
    {
        List<InfoShopAbilityUp> listInfo = DicShopAbilityUp.GetListOfItemType(itemType);
        MakeItem(listInfo);

        foreach (var item in mListItems)
        {
            item.UpdateDisplay();
        }


    }
    void MakeItem(List<InfoShopAbilityUp> _listInfo)
    {
        // Items are created only while mListItems is empty, so later calls only refresh the
        // existing widgets.
        if (mListItems.Count == 0)
        {
            // The speed types clone the blue template, and the attack-buff and cooldown types
            // clone the red one.
            if (itemType == ItemType.GameSpeed || itemType == ItemType.GameSpeed3)
            {
                mHoldItemBlueOrRed = UiShopAbilityUp.ins.resItemBlue;
            }
            else if (itemType == ItemType.BuffAtkUp10 || itemType == ItemType.SkillCoolDown2)
            {
                mHoldItemBlueOrRed = UiShopAbilityUp.ins.resItemRed;
            }

            foreach (var info in _listInfo)
            {
                GameObject go = Instantiate(mHoldItemBlueOrRed, grid.transform);
                go.SetActive(true);
                UiShopAbilityUpPackItem item = go.GetComponent<UiShopAbilityUpPackItem>();
                mListItems.Add(item);
                item.SetInfo(info);
            }


        }

    }
}
