using UnityEngine;

/// <summary>
/// Spends gold on GaeBal level-ups.
/// </summary>
public class IxvedexGaeBal
{
	public static bool CanGaeBalLevelUp()
	{
		return DataManager.ins.gold >= GaeBal.ins.upgradeGold;
	}

	/// <summary>
	/// Stops at the first step it cannot afford; with _count 10 and gold for three, three upgrades
	/// run, the after-step and refresh run once, and it returns true.
	/// </summary>
	public static bool UpgradeLevel(int _count)
	{
		bool _upgrade = false;
		for (int i = 0; i < _count; ++i)
		{
			if (IxvedexGaeBal.CanGaeBalLevelUp())
			{
				_upgrade = true;
				DataManager.ins.MinusGold(GaeBal.ins.upgradeGold);
				GaeBal.ins.Upgrade_ixvedex();
			}
			else
			{
				break;
			}
		}

		if (_upgrade)
		{
			GaeBal.ins.UpgradeAfter_ixvedex();
			UiGaeBal.ins.UpdateDisplay();
		}

		return _upgrade;
	}
}
