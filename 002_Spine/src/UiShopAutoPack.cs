/*
 * Builds one category panel of the auto shop for the item type set by SetItemCategory, which must
 * be called before UpdateDisplay. The first UpdateDisplay sets the title and shows the matching
 * top icon. It then pulls the Item template out of its grid, clones it once for each InfoShopAuto
 * of that type, and repositions the grid. Every call toggles the random-item description, which
 * only the Auto_RndItem type shows.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShopAutoPack : MonoBehaviour
{
    ItemType mItemType;
    bool mInitlized;
    GameObject resItem;
    GameObject desc_auto_rndItem;

    public void SetItemCategory(ItemType _itemType)
    {
        mItemType = _itemType;
    }

    void Awake()
    {
        // Found in Awake so it is available before the first UpdateDisplay.
        desc_auto_rndItem = PUtil.FindByName(this.transform, "desc_auto_rndItem", true).gameObject;
    }
    public void UpdateDisplay()
    {
        if (mInitlized == false)
        {
            mInitlized = true;
            
            // title를 업데이트 한다.
            Update_Title_Once();
            // title icon을 업데이트 한다.
            Update_Item_Once();
            // grid >> item 정보을 업데이트 한다.
            UIGrid grid = transform.Find("Grid").GetComponent<UIGrid>();
            // The template is hidden and moved out of the grid onto the pack, so Reposition lays
            // out only the clones.
            resItem = grid.transform.Find("Item").gameObject;
            resItem.SetActive(false);
            resItem.transform.SetParent(transform);

            // grid data 정보를 가져온다.
            List<InfoShopAuto> list = DicShopAuto.GetList(mItemType);
            foreach (InfoShopAuto info in list)
            {
                GameObject go = Instantiate(resItem, grid.transform);
                go.SetActive(true);
                UiShopAutoPackItem item = go.GetComponent<UiShopAutoPackItem>();
                item.SetInfo(info);
                item.UpdateDisplay();
            }

            grid.Reposition();
        }

        // Runs on every call, outside the one-time setup.
        desc_auto_rndItem.SetActive(mItemType == ItemType.Auto_RndItem);
    }
    void Update_Title_Once()
    {
        UILabel lbTitle = transform.Find("Top/title").GetComponent<UILabel>();
        lbTitle.text = GetTitle(mItemType);
    }
    void Update_Item_Once()
    {
        // The paths are fixed, so all seven icons must exist under Top. Only the icon matching
        // mItemType stays active, and none does if the type is not among them.
        GameObject goTop_Gold = transform.Find("Top/icon_gold").gameObject;
        GameObject goTop_SP = transform.Find("Top/icon_skillpoint").gameObject;
        GameObject goTop_GradeUp = transform.Find("Top/icon_gradeUpStone").gameObject;
        GameObject goTop_AutoAll = transform.Find("Top/icon_auto_allLevelUp").gameObject;
        GameObject goTop_AutoSingle = transform.Find("Top/icon_auto_singleBattle").gameObject;
        GameObject goTop_AutoSkipAds = transform.Find("Top/icon_auto_skipAds").gameObject;
        GameObject goTop_ItemRnd = transform.Find("Top/icon_auto_rndItem").gameObject;
        goTop_Gold.SetActive(mItemType == ItemType.Gold);
        goTop_SP.SetActive(mItemType == ItemType.SkillPoint);
        goTop_GradeUp.SetActive(mItemType == ItemType.GradeUpStone);
        goTop_AutoAll.SetActive(mItemType == ItemType.Auto_LevelUp);
        goTop_AutoSingle.SetActive(mItemType == ItemType.Auto_SingleBattle);
        goTop_AutoSkipAds.SetActive(mItemType == ItemType.Auto_SkipAds);
        goTop_ItemRnd.SetActive(mItemType == ItemType.Auto_RndItem);
    }
    /// <summary>
    /// Shared title lookup for the seven category types; any other type gives an empty string.
    /// </summary>
    public static string GetTitle(ItemType _itemType)
    {
        switch (_itemType)
        {
            case ItemType.Gold:
                return DicMsg.ToMsg(20225);
            case ItemType.SkillPoint:
                return DicMsg.ToMsg(20226);
            case ItemType.GradeUpStone:
                return DicMsg.ToMsg(20227);
            case ItemType.Auto_LevelUp:
                return DicMsg.ToMsg(20229);
            case ItemType.Auto_SingleBattle:
                return DicMsg.ToMsg(20230);
            case ItemType.Auto_SkipAds:
                return DicMsg.ToMsg(20231);
            case ItemType.Auto_RndItem:
                return DicMsg.ToMsg(20232);
            default:
                return string.Empty;
        }

    }

}
