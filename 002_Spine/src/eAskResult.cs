/// <summary>
/// The answer to a UiAsk; YES, yes and Ok are the same as Yes.
/// </summary>
public enum eAskResult
{
	Cancel,
	Yes,
	YES = Yes,
	yes = Yes,
	Ok = Yes,
	No,
}
