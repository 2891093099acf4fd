/// <summary>
/// How the last rebirth was taken; NONE is the same as NULL (a normal rebirth).
/// </summary>
public enum RebirthWith
{
	NULL,
	NONE = NULL,
	JEM_X2,
	ADS_FOR_SP,
	ADS_FOR_GRADE_STONE,
}
