/// <summary>
/// What an AntPlayer updates.
/// </summary>
public enum AntPlayerUpdateType
{
	Gold,
	LeaderSpriteBig,
	LeaderSpriteBigWhite,
	LeaderBuffGuide1,
}
