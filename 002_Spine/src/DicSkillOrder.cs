/*
 * Loads skill orders, which hold targeting settings and the id of the skill they trigger, into a
 * static dictionary keyed by id. GetSkill turns an order id into its skill id. Ready must run
 * first, and it loads the table only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicSkillOrder {
	
	public DicSkillOrder()
	{
	
	}
	
	public static Dictionary<int, InfoSkillOrder> dicData = null;

	public static void Ready( string path ) {
						
		if( dicData != null )
			return;
		
		dicData = new Dictionary<int, InfoSkillOrder>();
		DicParser dicRead = DicParser.Read( path );
		InfoSkillOrder info = null;
		while( dicRead.Next() )
		{		
			info = new InfoSkillOrder();
			info.id = dicRead.GetInt( "id" );
			info.inherit_target = dicRead.GetBool( "inherit_target" );
			info.target_type  = dicRead.GetInt( "target_type" );
			info.target_count = dicRead.GetInt( "target_count");
			// Halving and then doubling leaves the value unchanged: a stored 3 becomes 1.5 and
			// then 3.0 as a float.
			info.target_range = dicRead.GetInt( "target_range" )*0.5f * 2;
			// The length is doubled: a stored 3 becomes 6.
			info.target_length = dicRead.GetInt( "target_length" )*2;
			info.casting_time  = dicRead.GetInt("casting_time");
			info.skill_id = dicRead.GetInt( "skill_1" );
			info.extra1 = dicRead.GetInt( "extra_1" );
			info.extra2 = dicRead.GetInt( "extra_2" );
			
			dicData.Add( info.id, info );

		}
	}

	/// <summary>
	/// Throws if _id was not loaded.
	/// </summary>
	public static int GetSkill(int _id){
		return dicData[_id].skill_id;
	}
}

public class InfoSkillOrder{
	public int id;
	public bool inherit_target;
	public int target_type;
	public int target_count;
	public float target_range;
	public float target_length;
	public int casting_time;
	public int skill_id;
	public int extra1;
	public int extra2;

}
