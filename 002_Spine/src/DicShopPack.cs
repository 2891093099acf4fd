/*
 * Loads shop pack rows from a table into a static dictionary keyed by index, turning the packed
 * hero-random columns into parallel rank/count and rank/chance collections and the date columns
 * into DateTime values. Ready must run before GetStarterPack or any read of dicData. Later calls
 * to Ready return at once, whatever path they pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class DicShopPack{

	public DicShopPack() {}

	public static Dictionary<int, InfoShopPack> dicData = null;

	/// <summary>
	/// Each row needs a unique index, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	public static void Ready(string path){
		if( dicData != null )
			return;

		dicData = new Dictionary<int, InfoShopPack>();

		DicParser dicRead = DicParser.Read( path );
		InfoShopPack info = null;
		while( dicRead.Next() ){
			info = new InfoShopPack();
			info.index = dicRead.GetInt( "index" );
			info.name = dicRead.GetString( "name" );
			info.dungeon_ticket = dicRead.GetInt( "dungeon_ticket" );
			info.skill_point = dicRead.GetInt( "skill_point" );
			info.gradeup_stone = dicRead.GetInt( "gradeup_stone" );
			info.relic_random = dicRead.GetInt( "relic_random" );
			info.jem = dicRead.GetInt( "jem" );

			info.hero_total = dicRead.GetInt( "hero_rnd_total" );
			info.hero_id = dicRead.GetInt( "hero_id" );
			info.hero_count = dicRead.GetInt( "hero_count" );

			// The column holds rank:count pairs joined by '_', or "0" for none. For example,
			// "X:2_Y:3" gives two entries with counts 2 and 3, and the ranks come from
			// IxvedexETC.ToRank of "X" and "Y". With "0", each array gets a single zero entry
			// instead of being left empty.
			string hero_rnd_less = dicRead.GetString( "hero_rnd_less" );
			if( hero_rnd_less.Equals("0") ){
				info.hero_rnd_less_rank = new int[1];
				info.hero_rnd_less_count = new int[1];
				info.hero_rnd_less_rank[0] = 0;
				info.hero_rnd_less_count[0] = 0;
			}else{
				string[] hero_rnd_lesss = hero_rnd_less.Split('_');
				info.hero_rnd_less_rank = new int[hero_rnd_lesss.Length];
				info.hero_rnd_less_count = new int[hero_rnd_lesss.Length];
				for( int ii=0; ii<hero_rnd_lesss.Length; ii++ ){
					string[] data = hero_rnd_lesss[ii].Split(':');
					info.hero_rnd_less_rank[ii] = IxvedexETC.ToRank( data[0] );
					info.hero_rnd_less_count[ii] = int.Parse( data[1] );
				}
			}

			info.hero_rnd_rank = new List<int>();
			info.hero_rnd_chance = new List<int>();
			string hero_rnd = dicRead.GetString( "hero_rnd" );
			// Uses the same rank:value format as hero_rnd_less, but "0" leaves both lists empty.
			// The two lists stay index-aligned, so hero_rnd_chance[i] belongs to hero_rnd_rank[i].
			if( !hero_rnd.Equals("0") ){
				string[] hero_rnds = hero_rnd.Split('_');
				foreach( var data in hero_rnds ){
					string[] data_rank = data.Split(':');
					info.hero_rnd_rank.Add( IxvedexETC.ToRank( data_rank[0] ) );
					info.hero_rnd_chance.Add( int.Parse( data_rank[1] ) );
				}
			}
			info.hero_rnd_desc = dicRead.GetString( "hero_rnd_desc" );

			info.costType = (ItemType)dicRead.GetInt( "cost_type" );
			info.costValue = dicRead.GetInt( "cost_value" );

			info.onestore_id = dicRead.GetString( "onestore_id" );
			info.google_id = dicRead.GetString( "google_id" );

			// A "0" date keeps the field initializer's default, which is 100 days away from
			// PRealDate.Time as read when this InfoShopPack was constructed.
			if( !dicRead.GetString( "start_date" ).Equals("0") ){
				info.start_date = System.Convert.ToDateTime( dicRead.GetString( "start_date" ), System.Globalization.CultureInfo.InvariantCulture );
			}

			if( !dicRead.GetString( "end_date" ).Equals("0") ){
				info.end_date = System.Convert.ToDateTime( dicRead.GetString( "end_date" ), System.Globalization.CultureInfo.InvariantCulture );
			}

			dicData.Add( info.index, info );

		}
	}

	/// <summary>
	/// This only works if Ready has loaded a row with index 1; otherwise the dictionary indexer
	/// throws.
	/// </summary>
	public static InfoShopPack GetStarterPack(){
		return dicData[1];
	}


}

public class InfoShopPack{
	public int index;
	public string name;

	public int dungeon_ticket;
	public int skill_point;
	public int gradeup_stone;
	public int relic_random;
	public int jem;

	public int hero_total;
	public int hero_id;
	public int hero_count;

	public int[] hero_rnd_less_rank;
	public int[] hero_rnd_less_count;
	public List<int> hero_rnd_rank;
	public List<int> hero_rnd_chance;
	public string hero_rnd_desc;

	public ItemType costType;
	public int costValue;

	public string onestore_id;
	public string google_id;

	public System.DateTime start_date = PRealDate.Time - System.TimeSpan.FromDays(100.0);
	public System.DateTime end_date = PRealDate.Time + System.TimeSpan.FromDays(100.0);
}
