/// <summary>
/// Whether a user name can be used; SUCCESS is the same as Success.
/// </summary>
public enum ToUserNameResult
{
	Success,
	SUCCESS = Success,
	NullString,
	SpaceLetter,
	SpecialLetter,
	OverCount,
}
