/*
 * Grants a reward by routing an item type, id and count to the manager that owns that resource.
 * Types not listed are ignored.
 */
using UnityEngine;

public class IxvedexReward
{
    public static void GiveItem(ItemType _itemType, int _itemId, BigInt _itemCount, bool _isGoldBonus = true)
    {
        switch (_itemType)
        {
            case ItemType.Relic:
                // Most cases turn the BigInt into an int through its string form, so int.Parse
                // throws when the count exceeds int range. Grade stones, skill points and gold
                // keep the BigInt.
                RelicManager.ins.PlusPiece(_itemId, int.Parse(_itemCount.ToString()));
                break;
            case ItemType.HeroPiece:
                IxvedexHero.ins.GiveHero(_itemId, int.Parse(_itemCount.ToString()));
                break;
            case ItemType.GradeUpStone:
                DataManager.ins.PlusGradeStone(_itemCount);
                // Besides adding the stones, this moves the UI focus to the hero piece position.
                UiPosition.FocusTo(EUiPosition.HERO_PIECE);
                break;
            case ItemType.SkillPoint:
                DataManager.ins.PlusSkillPoint(_itemCount);
                break;
            case ItemType.Gold:
                // The gold bonus flag is used only here.
                IxvedexGold.GiveGold(_itemCount, _isGoldBonus);
                break;
            case ItemType.Jem:
                DataManager.ins.PlusJewel(int.Parse(_itemCount.ToString()));
                break;
            case ItemType.DungeonTicket:
                TicketManager.ins.PlusDungeonTicket(int.Parse(_itemCount.ToString()));
                break;
            case ItemType.GameSpeed:
                GameSpeed.ins.AddItem(ItemType.GameSpeed, int.Parse(_itemCount.ToString()));
                break;
            case ItemType.GameSpeed3:
                GameSpeed.ins.AddItem(_itemType, int.Parse(_itemCount.ToString()));
                break;
            case ItemType.BuffAtkUp10:
                ShopItem_BuffAtkUp10.ins.AddTime(int.Parse(_itemCount.ToString()));
                break;
            case ItemType.SkillCoolDown2:
                ShopItem_SkillCooldown2.ins.AddTime(int.Parse(_itemCount.ToString()));
                break;
            case ItemType.Auto_LevelUp:
                // The count is in minutes and is converted to seconds, e.g. 5 becomes 300.
                ShopItem_Auto_LevelUp.ins.AddTimeSecond(int.Parse(_itemCount.ToString()) * 60f);
                break;
            case ItemType.Auto_SingleBattle:
                ShopItem_Auto_SingleBattle.ins.AddTimeSecond(int.Parse(_itemCount.ToString()) * 60f);
                break;
            case ItemType.Auto_SkipAds:
                ShopItem_Auto_SkipAds.ins.PlusSkipCount(int.Parse(_itemCount.ToString()));
                break;
            case ItemType.Auto_RndItem:
                ShopItem_Auto_RndItem.ins.AddTimeSecond(int.Parse(_itemCount.ToString()) * 60f);
                break;
            default:
                break;
        }
    }
}
