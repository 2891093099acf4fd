/*
 * Turns leader ids and item types into display text through DicMsg. Leader positions 1 to 4 map to
 * message constants and any other gives the literal "err". Relic names are numeric message ids
 * stored as text and parsed with int.Parse. Hero pieces use the hero id as the message id, and
 * unhandled types give an empty string.
 */
using UnityEngine;

public class IxvedexName
{
    public static string GetLeaderName(int _leaderId)
    {
        return DicLeader.dicData[_leaderId].name;
    }

    public static string GetLeaderPositionName(int _ldeaderId)
    {
        switch(DicLeader.dicData[_ldeaderId].position)
        {
            case 1: return DicMsg.ToMsg(Msg.POSITION_1);
            case 2: return DicMsg.ToMsg(Msg.POSITION_2);
            case 3: return DicMsg.ToMsg(Msg.POSITION_3);
            case 4: return DicMsg.ToMsg(Msg.POSITION_4);
            default: return "err";
        }
    }

    public static string GetItemName(ItemType _type, int _id)
    {
        switch(_type)
        {
            case ItemType.Relic:
                return DicMsg.ToMsg(int.Parse(DicRelic.dicData[_id].name));
            case ItemType.HeroPiece:
                return DicMsg.ToMsg(_id);
            case ItemType.Gold:
                return DicMsg.ToMsg(Msg.GOLD);
            case ItemType.SkillPoint:
                return DicMsg.ToMsg(Msg.SKILL_POINT);
            case ItemType.GradeUpStone:
                return DicMsg.ToMsg(20027);

        }

        return string.Empty;
    }
}
