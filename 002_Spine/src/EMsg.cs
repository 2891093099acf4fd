/// <summary>
/// Message ids of the notice window, ranking and rebirth labels (DicMsg.ToMsg).
/// </summary>
public static class EMsg
{
	/// <summary>
	/// Most of these constants take their ids from Msg, so they follow any change there; only
	/// LBS_RANK_INVALID_RANK is written as a literal.
	/// </summary>
	public const int LBS_NOTICE = Msg.NOTICE_TITLE;
	public const int LBS_NOTICE_UPDATE = Msg.UPDATE_TITLE;
	public const int LBS_NOTICE_TODAY_NOT_SEE = Msg.TODAY_NOT_SEE_CHECK;
	public const int LBS_SELECT_BTN_CONFIRM = Msg.COMMON_OK;
	/// <summary>
	/// This id is fixed here rather than taken from Msg.
	/// </summary>
	public const int LBS_RANK_INVALID_RANK = 30001;
	public const int REBIRTH_LEADER_MANT_POSITION_1 = Msg.REBIRTH_DESC_LEADER_MENT_1;
	public const int REBIRTH_LEADER_MANT_POSITION_2 = Msg.REBIRTH_DESC_LEADER_MENT_2;
	public const int REBIRTH_LEADER_MANT_POSITION_3 = Msg.REBIRTH_DESC_LEADER_MENT_3;
	public const int REBIRTH_LEADER_MANT_POSITION_4 = Msg.REBIRTH_DESC_LEADER_MENT_4;
	public const int REBIRTH_REWARD_SKILLPOINT_BOUNS_FR_GRADE_STONE = Msg.REBIRTH_DESC_GET_BONUS_SKILLPOINT;
}
