/*
 * Ready loads dungeon rows once and groups them into one list per id in file order. enemy_N
 * columns are read from 1 until the first missing one. open_days and drop_relics are
 * comma-separated integers.
 */
using System.Collections.Generic;

/// <summary>
/// Dungeon table: each dungeon id holds its rows in the file's grade order, from grade 1.
/// </summary>
public class DicDungeon
{
	public static Dictionary<int, List<InfoDungeon>> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, List<InfoDungeon>>();
		DicParser dicRead = DicParser.Read( path );
		while( dicRead.Next() )
		{
			InfoDungeon info = new InfoDungeon();
			info.id = dicRead.GetInt( "id" );
			info.grade = dicRead.GetInt( "grade" );
			List<int> enemys = new List<int>();
			for( int i = 1; dicRead.GetExist( "enemy_" + i ); i++ )
				enemys.Add( dicRead.GetInt( "enemy_" + i ) );
			info.enemys = enemys.ToArray();
			info.boss = dicRead.GetInt( "boss" );
			info.ban_position = dicRead.GetInt( "ban_position" );
			info.openDays = ToInts( dicRead.GetString( "open_days" ) ).ToArray();
			info.dropRelics = ToInts( dicRead.GetString( "drop_relics" ) );

			// Rows sharing an id need not be adjacent, because each row is appended to its id's
			// list.
			if( !dicData.ContainsKey( info.id ) )
				dicData.Add( info.id, new List<InfoDungeon>() );
			dicData[info.id].Add( info );
		}
	}

	/// <summary>
	/// "1,2,3" gives 1, 2, 3. Split keeps empty pieces, so an empty string or a trailing comma
	/// makes int.Parse throw FormatException.
	/// </summary>
	static List<int> ToInts(string _text)
	{
		List<int> list = new List<int>();
		foreach( string s in _text.Split(',') )
			list.Add( int.Parse( s ) );
		return list;
	}
}
