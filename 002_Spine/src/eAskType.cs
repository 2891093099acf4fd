/// <summary>
/// Layouts of UiAsk.
/// </summary>
public enum eAskType
{
	Yes,
	YesNo,
	Exit,
	LackItemGoShop,
	OfflineGoldUpByJewel,
	SetStarUpgrade,
	SetUserNameFail,
}
