/*
 * Loads pairings between two heroes into a static dictionary that maps a hero id to all the
 * pairings that hero is part of. Each row is stored twice, once under each hero with the sides
 * swapped. Because of this, a lookup by either hero returns entries in which that hero is hero_a.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicSingleBattleEvent
{
	public DicSingleBattleEvent()
	{

	}
	
	public static Dictionary<int, List<InfoSingleBattleEvent>> dicData = null;
	
	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, List<InfoSingleBattleEvent>>();
		DicParser dicRead = DicParser.Read( path );
		InfoSingleBattleEvent info = null;
		while( dicRead.Next() )
		{
			info = new InfoSingleBattleEvent();
			info.hero_a = dicRead.GetInt( "hero_a" );
			info.hero_b = dicRead.GetInt( "hero_b" );
			info.talk_id_a = dicRead.GetInt( "talk_id_a" );
			info.talk_id_b = dicRead.GetInt( "talk_id_b" );
			if( !dicData.ContainsKey( info.hero_a  ) )
				dicData.Add( info.hero_a, new List<InfoSingleBattleEvent>() );
			dicData[info.hero_a].Add( info );

			// Mirror entry. For example, a row with hero_a=3, hero_b=7, talk_id_a=10, talk_id_b=11
			// also becomes (7,3,11,10) under key 7. If both heroes are the same, that key's list
			// receives both entries.
			InfoSingleBattleEvent pair = new InfoSingleBattleEvent();
			pair.hero_a = info.hero_b;
			pair.hero_b = info.hero_a;
			pair.talk_id_a = info.talk_id_b;
			pair.talk_id_b = info.talk_id_a;
			if( !dicData.ContainsKey( pair.hero_a  ) )
				dicData.Add( pair.hero_a, new List<InfoSingleBattleEvent>() );
			dicData[pair.hero_a].Add( pair );
		}
	}
	
	
}

public class InfoSingleBattleEvent
{
	public int hero_a;
	public int hero_b;
	public int talk_id_a;
	public int talk_id_b;
}
