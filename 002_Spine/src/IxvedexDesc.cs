/*
 * Turns item types, hero class ids and positions into localized display strings through DicMsg,
 * and returns an empty string for any value without a mapping.
 */
using UnityEngine;
public class IxvedexDesc
{
	public static string NameBy(eItemType _itemType)
	{
		// Only the JEM type has a name; every other item type yields an empty string.
		switch (_itemType)
		{
			case eItemType.JEM:
				return DicMsg.ToMsg(20277);
		}
		return string.Empty;
	}

	public static string GetClassDesc(int _heroId)
	{
		var info = DicHero.GetInfo(_heroId);

		// Class ids 1 to 6 map to message ids, and the class is read from the hero's info record.
		switch (info.unit_class)
		{
			case 1:
				return DicMsg.ToMsg(Msg.DESC_CLASS_TANKER);		// 10673	방어에 특화된 탱커
			case 2:
				return DicMsg.ToMsg(Msg.DESC_CLASS_MELEE_ATTACKER);		// 10674	근거리 공격에 특화된 딜러
			case 3:
				return DicMsg.ToMsg(Msg.DESC_CLASS_RANGED_ATTACKER);
			case 4:
				return DicMsg.ToMsg(Msg.DESC_CLASS_MAGICAL_ATTACKER);
			case 5:
				return DicMsg.ToMsg(Msg.DESC_CLASS_HEALER);
			case 6:
				return DicMsg.ToMsg(Msg.DESC_CLASS_SUPPORTER);
		}
				return string.Empty;
	}

	//EC올라가는 재획 골드 보상 
	public static string RebirthGoldPlus()
	{
		// Formats the rebirth gold bonus as a percent string, for example +50%.
		return "+" + IxvedexRebirth.GoleMultiByRebirthCount() + "%";
	}

	public static string PositionName(int _position)
	{
		switch (_position)
		{
			case 2:
				return DicMsg.ToMsg(Msg.POSITION_2);
			case 1:
				return DicMsg.ToMsg(Msg.POSITION_1);
			case 3:
				return DicMsg.ToMsg(Msg.POSITION_3);
			case 4:
				return DicMsg.ToMsg(Msg.POSITION_4);
		}
		return string.Empty;
	}
}
