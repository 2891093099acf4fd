/*
 * Checks a proposed user name and returns the first problem found. A null or empty name gives
 * NullString, and more than 8 UTF-16 chars gives OverCount. The chars are then scanned in order,
 * and a space gives SpaceLetter while anything other than a letter or decimal digit gives
 * SpecialLetter, so "a b!" returns SpaceLetter.
 */
using System.Globalization;

public class UserNameChecker
{
	public const int MAX_USER_NAME = 8;

	public static ToUserNameResult CanUse_ToUserName(string _str)
	{
		if (string.IsNullOrEmpty(_str))
		{
			return ToUserNameResult.NullString;
		}
		char[] array = _str.ToCharArray();
		if (array.Length > 8)
		{
			return ToUserNameResult.OverCount;
		}
		char[] array2 = array;
		foreach (char c in array2)
		{
			switch (char.GetUnicodeCategory(c))
			{
			case UnicodeCategory.UppercaseLetter:
			case UnicodeCategory.LowercaseLetter:
			case UnicodeCategory.OtherLetter:
			case UnicodeCategory.DecimalDigitNumber:
				continue;
			case UnicodeCategory.SpaceSeparator:
				return ToUserNameResult.SpaceLetter;
			}
			return ToUserNameResult.SpecialLetter;
		}
		return ToUserNameResult.Success;
	}
}
