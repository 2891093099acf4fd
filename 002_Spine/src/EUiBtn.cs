/// <summary>
/// What a UiBtn does.
/// </summary>
public enum EUiBtn
{
	/// <summary>
	/// Values run from 0 in declaration order, so Null is 0, the default of an unset field.
	/// </summary>
	Null,
	Shop,
	ShopJem,
	ShopResource,
	Option,
	Ranking,
	ReBirth,
	Dungeon,
	Dungeon_Exit,
	PvP,
	Pvp_Exit,
	Expedition,
	QuestShow,
	ACHIEVEMENT,
	ATTEND_CHECK,
	RELIC_SHOW,
	BringIn_UiHeroPieces,
	ChangeGameSpeed,
	NaverCafe,
	ONE_STORE_BETA_SURVEY,
	DebugValue,
}
