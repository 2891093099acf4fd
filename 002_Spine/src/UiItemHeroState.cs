using UnityEngine;

/// <summary>
/// Hero slot of the left hero list; the slot itself is UiItemChangeSlot, and its index is its
/// place in UiHeroState's list.
/// </summary>
public class UiItemHeroState : UiItemChangeSlot
{
    public void SetHero(HeroUnit _hero)
    {
        SetHero(_hero, UiHeroState.ins.GetSlotField(this));
        UpdateByAllUpgrade();
    }

    /// <summary>
    /// The level-up button carries the upgrade cost label.
    /// </summary>
    public Vector3 GetTutorialPoint_LevelUp()
    {
        return lbUpgradeGold.transform.position;
    }

    /// <summary>
    /// One level-up of this hero, as a tap of the hold-to-upgrade does.
    /// </summary>
    public void UpgradeByTutorial()
    {
        if (playerUnit != null && IxvedexHero.LevelUpgrade(playerUnit.unitCode))
        {
            PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
            UiHeroState.ins.UpdateByUpgrade();
            UpdateByUpgrade();
        }
    }
}
