/*
 * Turns result enums into user-facing text by mapping each case to a DicMsg message id; ToMsg
 * covers nickname validation results, and ToMessage covers PResultCode failures such as lacking
 * currency, selling or grade-up failures, and purchase states.
 */
using UnityEngine;

public class IxvedexErrMessage
{
    public static string ToMsg(ToUserNameResult _r)
    {
        switch (_r)
        {
            case ToUserNameResult.NullString: return DicMsg.ToMsg(20314); //닉네임이 등록 되지 않았습니다.
            case ToUserNameResult.SpecialLetter: return DicMsg.ToMsg(20315); //닉네임에 특수문자를 넣으실 수 없습니다.
            case ToUserNameResult.SpaceLetter: return DicMsg.ToMsg(20316); //닉네임에 띄어쓰기를 하실 수 없습니다.
            case ToUserNameResult.OverCount: return DicMsg.ToMsg(20317); //닉네임의 글자수가 너무 많습니다.
            // Success also goes through DicMsg, using the Msg.SUCCESS id, so every branch of ToMsg
            // returns DicMsg text.
            case ToUserNameResult.Success: return DicMsg.ToMsg(Msg.SUCCESS);
        }

        // Any ToUserNameResult without its own case gets the generic message 20142.
        return DicMsg.ToMsg(20142); //알 수 없는 실패함수
    }

    /// <summary>
    /// Unlike ToMsg, this method has no generic fallback message.
    /// </summary>
    public static string ToMessage(PResultCode _resultCode)
    {
        switch (_resultCode)
        {
            case PResultCode.STAR_LACK:
                return DicMsg.ToMsg(20009);

            case PResultCode.GOLD_LACK:
                return DicMsg.ToMsg(20010);

            case PResultCode.JEM_LACK:
                return DicMsg.ToMsg(20171);

            case PResultCode.SKILL_POINT_LACK:
                return DicMsg.ToMsg(20012);

            case PResultCode.SELL_FAIL_PLACED_HERO:
                return DicMsg.ToMsg(20013);

            case PResultCode.SELL_FAIL_NOT_HAVE_HERO:
                return DicMsg.ToMsg(20014);

            case PResultCode.GRADE_UP_STONE_LACK:
                return DicMsg.ToMsg(20011);

            case PResultCode.HERO_GRADE_UP_FAIL_FULL_GRADE:
                return DicMsg.ToMsg(20019);

            case PResultCode.PURCHASE_WORKING:
                return DicMsg.ToMsg(20020);

            case PResultCode.PURCHASE_AGAIN_LATER:
                return DicMsg.ToMsg(20021);

            case PResultCode.CANCEL:
                return DicMsg.ToMsg(20023);
            case PResultCode.HEOR_GRADE_UP_FAIL_BY_PERSENT:
                return DicMsg.ToMsg(20176);
        }

        // Any code not listed yields string.Empty, not DicMsg text.
        return string.Empty;


    }
}
