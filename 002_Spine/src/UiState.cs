/// <summary>
/// Bring-in / dismiss state of a window; a new window starts closed (DissMissEnd).
/// </summary>
public enum UiState
{
	DissMissEnd,
	BringInStart,
	BringInEnd,
	DissMissStart,
}
