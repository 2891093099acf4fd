/// <summary>
/// A facing direction.
/// </summary>
public enum EDirection
{
	Left,
	Right,
}
