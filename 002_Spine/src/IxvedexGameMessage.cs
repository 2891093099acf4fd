/*
 * Maps relic and quest eGameMessage values to DicMsg text; any other value falls back to the
 * generic message 20142, the same id IxvedexErrMessage.ToMsg uses for unknown results.
 */
using UnityEngine;

public class IxvedexGameMessage
{
    public static string ToMessage(eGameMessage _e)
    {
        switch (_e)
        {
            case eGameMessage.RELIC_FAIL_NOT_ITEM:
                return DicMsg.ToMsg(20292);

            case eGameMessage.RELIC_UPGRADE_FAIL_MAX:
                return DicMsg.ToMsg(20293);

            case eGameMessage.RELIC_UPGRADE_FAIL_NEED_PIECE:
                return DicMsg.ToMsg(20294);

            case eGameMessage.QUEST_GAIN_COMPLETE:
                return DicMsg.ToMsg(20344);

            case eGameMessage.QUEST_GAIN_NOTHING:
                return DicMsg.ToMsg(20345);

        }

        return DicMsg.ToMsg(20142);
    }
}
