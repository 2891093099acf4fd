/*
 * Loads single-battle talk lines, each with a hero id and a message, into a static dictionary
 * keyed by id. It reads the table only once, and each id must be unique.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicSingleBattleTalk
{
	public DicSingleBattleTalk()
	{

	}

	public static Dictionary<int, InfoSingleBattleTalk> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, InfoSingleBattleTalk>();
		DicParser dicRead = DicParser.Read( path );
		InfoSingleBattleTalk info = null;
		while( dicRead.Next() )
		{
			info = new InfoSingleBattleTalk();
			info.id = dicRead.GetInt( "id" );
			info.heroId = dicRead.GetInt( "hero_id" );
			info.message = dicRead.GetString( "message" );
			dicData.Add( info.id, info );
		}
	}
}

public class InfoSingleBattleTalk
{
	public int id;
	public int heroId;
	public string message;
}
