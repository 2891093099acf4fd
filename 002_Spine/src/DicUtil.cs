/// <summary>
/// Converts an int to a bool: 0 gives false, and any other value, including negatives, gives true.
/// </summary>
public class DicUtil {

	public DicUtil() {}

	public static bool IntToBool(int v)
	{
		if( v == 0 )
			return false;
		else
			return true;
	}

}
