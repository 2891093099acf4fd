/*
 * Computes kill gold with a rebirth percentage bonus and passes earned gold to DataManager.
 */
using UnityEngine;

public class IxvedexGold
{
    public static BigInt CalKillGold(InfoHero _infoHero)
    {
        BigInt baseGold = new BigInt((long)_infoHero.dropGold);
        return CalKillGold(baseGold);
    }

    public static BigInt CalBonusGold()
    {
        BigInt rebirthBonusGold = IxvedexRebirth.GoleMultiByRebirthCount();
        return rebirthBonusGold;
    }

    public static BigInt CalKillGold(BigInt _base)
    {
        BigInt bonusGold = CalBonusGold();

        // The bonus is a percentage: a base of 200 with a bonus of 50 gives 200 + 200*50/100 =
        // 300, and a bonus of zero or less leaves the base unchanged.
        if (bonusGold > 0)
            _base += (_base * bonusGold) / 100;

        return _base;
    }


    public static bool HasGold(BigInt compaireGold)
    {
        return DataManager.ins.gold >= compaireGold;
    }

    /// <summary>
    /// 인게임 플레이중에 획득한 골드에 대한 꼭지점에서 처리 (_isGoldBonus 가 true로 유지됨)
    /// </summary>
    public static void GiveGold(BigInt gold, bool _isGoldBonus = true)
    {
        // A null amount is ignored.
        if (gold == null)
            return;

        DataManager.ins.PlusGold(gold, _isGoldBonus);
    }
}
