/*
 * Reads skill rows into a static id-to-InfoSkill dictionary on the first Ready call. Later calls
 * are ignored. All access is static, although the class derives from MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicSkill : MonoBehaviour {
	
	public DicSkill()
	{
	
	}
	
	public static Dictionary<int, InfoSkill> dicData = null;
	
	public static void Ready( string path ) {
					
		if( dicData != null )
			return;
		
		dicData = new Dictionary<int, InfoSkill>();
		DicParser dicRead = DicParser.Read( path );
		InfoSkill info = null;
		while( dicRead.Next() )
		{		
			info = new InfoSkill();
			info.id = dicRead.GetInt( "id" );
			info.name = dicRead.GetString( "name" );
			info.showIcon = dicRead.GetBool("show_icon");
			info.isBuff = dicRead.GetBool("is_buff");
			info.lockExchange = dicRead.GetBool("lock_exchange");
			// The field name differs from its column name, so a search for kill_by_singlebattle
			// leads here.
			info.stopBySingleBattle = dicRead.GetBool("kill_by_singlebattle");
			info.extra1 = dicRead.GetString( "extra1" );
			dicData.Add( info.id, info );

		}
	}
}
	
	public class InfoSkill{
	public int id;
	public string name;
	public bool showIcon;
	public bool isBuff;
	public bool lockExchange;
	public bool stopBySingleBattle;
	public string extra1;
	
}
