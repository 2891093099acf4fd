/// <summary>
/// Message languages.
/// </summary>
public enum E_LANGUAGE_TYPE
{
	KR,
	EN,
}
