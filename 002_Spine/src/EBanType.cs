/// <summary>
/// Why the server bans a user.
/// </summary>
public enum EBanType
{
	SERVER_BAN,
	ANOTHER_DEVICE,
	NEW_VERSION,
}
