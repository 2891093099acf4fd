/// <summary>
/// Physical or magical damage.
/// </summary>
public enum eDamageSchool
{
	Phycial,
	Magical,
}
