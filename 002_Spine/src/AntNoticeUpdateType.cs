/// <summary>
/// What an AntNotice watches.
/// </summary>
public enum AntNoticeUpdateType
{
	DungeonTicketAll,
	RebirthLoop,
}
