/// <summary>
/// How the user logs in; NONE when nothing is stored yet.
/// </summary>
public enum LoginMode
{
	NONE = 0,
	GUEST,
	GOOGLE_PLAY,
	GAME_CENTER,
}
