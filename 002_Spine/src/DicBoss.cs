/*
 * Ready loads the boss table once into dicData keyed by stage, and MAX_STAGE_INDEX keeps the
 * highest stage seen.
 */
using System.Collections.Generic;

/// <summary>
/// Boss table keyed by stage; rows are kept in the file's ascending stage order.
/// </summary>
public class DicBoss
{
	public static int MAX_STAGE_INDEX{
		get; private set;
	}

	public static Dictionary<int, InfoBoss> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, InfoBoss>();
		DicParser dicRead = DicParser.Read( path );
		while( dicRead.Next() )
		{
			InfoBoss info = new InfoBoss();
			info.stage = dicRead.GetInt( "stage" );
			info.bossId = dicRead.GetInt( "boss_id" );
			info.dropGold = dicRead.GetLong( "drop_gold" );
			info.rebirthCount = dicRead.GetInt( "rebirth_count" );
			info.rebirth_scenario = dicRead.GetInt( "rebirth_scenario" );
			info.secenario = dicRead.GetString( "scenario" );

			// This is a running maximum, so it does not depend on row order; starting from 0, it
			// stays 0 when no stage is positive.
			if( info.stage > MAX_STAGE_INDEX )
				MAX_STAGE_INDEX = info.stage;

			// A repeated stage makes Add throw ArgumentException.
			dicData.Add( info.stage, info );
		}
	}
}
