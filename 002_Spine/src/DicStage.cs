/*
 * Loads each stage's index and its 20 enemy ids into a static dictionary, and records the largest
 * stage index seen. It reads the table only once, on the first Ready call.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicStage
{
	public DicStage()
	{

	}

	public static int MAX_INDEX{
		get; private set;
	}

	public static int MAX_STAGE{
		get; private set;
	}

	public static Dictionary<int, InfoStage> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, InfoStage>();
		DicParser dicRead = DicParser.Read( path );
		InfoStage info = null;
		while( dicRead.Next() )
		{
			info = new InfoStage();
			int stageEnemy = 20;
			info.index = dicRead.GetInt( "index" );
			info.enemys = new int[stageEnemy];
			// Reads the columns enemy_1 through enemy_20 into slots 0 to 19.
			for( int ii=0; ii<stageEnemy; ii++ )
				info.enemys[ii] = dicRead.GetInt( "enemy_" + (ii+1).ToString() );

			// MAX_INDEX starts at the int default of 0, so only positive indices raise it.
			// MAX_STAGE is always set together with it and so holds the same value.
			if( info.index > MAX_INDEX ){
				MAX_INDEX = info.index;
				MAX_STAGE = info.index;
			}

			dicData.Add( info.index, info );
		}
	}
}

public class InfoStage{
	public int index;
	public int[] enemys;
}
