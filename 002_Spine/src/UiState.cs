/// <summary>
/// Bring-in / dismiss state of a window.
/// </summary>
public enum UiState
{
	BringInStart,
	BringInEnd,
	DissMissStart,
	DissMissEnd,
}
