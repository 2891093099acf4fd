/*
 * Ready fills the achievement table once. The first call parses the file at path row by row into
 * InfoAchievement objects keyed by id. Any later call returns at once, even with a different path.
 */
using System.Collections.Generic;

/// <summary>
/// Achievement table keyed by id.
/// </summary>
public class DicAchievement
{
	public static Dictionary<int, InfoAchievement> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, InfoAchievement>();
		DicParser dicRead = DicParser.Read( path );
		while( dicRead.Next() )
		{
			InfoAchievement info = new InfoAchievement();
			info.id = dicRead.GetInt( "id" );
			info.active = dicRead.GetBool( "active" );
			info.title = dicRead.GetString( "title" );
			info.iconName = dicRead.GetString( "icon_name" );
			info.startValue = dicRead.GetLong( "start_value" );
			info.value1 = dicRead.GetInt( "value1" );
			info.value2 = dicRead.GetInt( "value2" );
			info.value3 = dicRead.GetInt( "value3" );
			info.value4 = dicRead.GetInt( "value4" );
			info.max = dicRead.GetLong( "max" );
			info.rewardCount = dicRead.GetInt( "reward_count" );
			info.rewardType = dicRead.GetInt( "reward_type" );
			// A repeated id makes Add throw ArgumentException.
			dicData.Add( info.id, info );
		}
	}
}
