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
    /// A tap on the slot (where tutorial 1 points) uses its hero's skill, unless the skill taps are
    /// locked; a refusal shows as a system message. In the place picker the same tap places a hero.
    /// </summary>
    public new void HitItem()
    {
        if (GameLock.ins.lock_ui_skillUse.isLock || playerUnit == null)
            return;

        eGameMessage _msg = playerUnit.UseSkill();
        if (_msg != eGameMessage.Success)
            UiSystemMessage.ins.ShowMessage(_msg);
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
