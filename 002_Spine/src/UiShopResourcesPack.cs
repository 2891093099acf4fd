/*
 * Builds a shop panel that lists the resource packs of one item category, and fills it only once
 * per instance. The caller sets the category with SetItemCategory before the first UpdateDisplay.
 * That first call sets the title label and the top icon, takes the Grid's "Item" child as a hidden
 * template moved out of the grid, and clones it once for each InfoShopResources entry that
 * DicShopResoucres returns for the category. For the skill point category it also adds a reset-all
 * prefab before repositioning the grid. Later calls skip the build and only refresh the reset-all
 * component, if one exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiShopResourcesPack : MonoBehaviour
{
    /// <summary>
    /// Read only during the first UpdateDisplay, so changing the category afterward does not
    /// rebuild the list.
    /// </summary>
    private ItemType mItemType;
    private bool mInitlized;
    private GameObject resItem;
    public UIGrid mGrid;
    public AntSkillPointResetAll antSkillPointResetAll;

    public void SetItemCategory(ItemType _itemType)
    {
        mItemType = _itemType;
    }

    public void UpdateDisplay()
    {
        // The flag is set first, so the title, icons, grid clones and reset-all entry are made on
        // the first call only.
        if (!mInitlized)
        {
            mInitlized = true;
            
            Update_Title_Once();

            Update_Item_Once();

            // Grid 오브젝트 연결
            if (mGrid == null)
            {
                // Falls back to the child named Grid when the inspector field is left empty.
                mGrid = transform.Find("Grid").GetComponent<UIGrid>();
            }

            // 그리드하위에서 Item이랑 하위 붙여주기
            resItem = mGrid.transform.Find("Item").gameObject;
            // The template is hidden and reparented out of the grid so that it is neither shown
            // nor laid out by Reposition; the clones below are made from it.
            resItem.SetActive(false);
            resItem.transform.SetParent(transform);
            List<InfoShopResources> listItem_info = DicShopResoucres.GetList(mItemType);
            foreach (var info in listItem_info)
            {
                // Each clone has to be activated because the template it copies is inactive.
                GameObject go = Instantiate(resItem, mGrid.transform);
                go.SetActive(true);
                UiShopResourcesPackItem itemScript = go.GetComponent<UiShopResourcesPackItem>();
                itemScript.SetInfo(info);
                itemScript.UpdateDisplay();
            }

            // Runs before Reposition so that the added entry takes part in the grid layout.
            TryAttachSkillPointResetAll();
            mGrid.Reposition();
        }
        // Runs on every call, including the later ones that skip the build.
        if (antSkillPointResetAll != null)
        {
            antSkillPointResetAll.UpdateDisplay();
        }
    }

    private void TryAttachSkillPointResetAll()
    {
        // Only the skill point category gets the reset-all entry; for any other category the field
        // keeps whatever the inspector assigned.
        if (mItemType == ItemType.SkillPoint)
        {
            GameObject goSkillPointReset = Instantiate(Resources.Load<GameObject>("ui/AntSkillPointResetAll"), mGrid.transform);
            goSkillPointReset.name = "zAntSkillPointResetAll";
            antSkillPointResetAll = goSkillPointReset.GetComponent<AntSkillPointResetAll>();
        }
    }

    // 모양(화면 전환할 때 처음 한번 실행 해야 하는 것들)
    private void Update_Title_Once()
    {
        UILabel lbText = transform.Find("Top/title").GetComponent<UILabel>();
        lbText.text = GetTitle(mItemType);
    }

    // 모양(화면 전환할 때 처음 한번 실행 해야 하는 것들)
    private void Update_Item_Once()
    {
        GameObject goIconGold = transform.Find("Top/icon_gold").gameObject;
        GameObject goIconSkillPoint = transform.Find("Top/icon_skillpoint").gameObject;
        GameObject goIconGradeUpStone = transform.Find("Top/icon_gradeUpStone").gameObject;

        goIconGold.SetActive(mItemType == ItemType.Gold);
        goIconSkillPoint.SetActive(mItemType == ItemType.SkillPoint);
        goIconGradeUpStone.SetActive(mItemType == ItemType.GradeUpStone);
    }

    /// <summary>
    /// Maps a category to its localized title through DicMsg; any category without a case gets an
    /// empty string.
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
