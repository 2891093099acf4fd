/// <summary>
/// Animation groups of PAnimPlayer.
/// </summary>
public enum PAnimGroup
{
	GroupBringIn,
}
