/// <summary>
/// Whether the local-save caution was confirmed; stored as an int, 0 when nothing is stored.
/// </summary>
public enum LocalSaveCautionState
{
	UNCHECKED = 0,
	CHECKED = 1,
}
