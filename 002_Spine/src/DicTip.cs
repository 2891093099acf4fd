/*
 * Loads tip rows, each a message code, into a static dictionary, and tracks the highest id so that
 * GetRandomTip can pick one. A tip's text is looked up through DicMsg each time its message
 * property is read.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicTip
{
	public DicTip()
	{

	}

	public static Dictionary<int, InfoTip> dicData = null;

	public static int MAX_INDEX{ get; private set; }

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<int, InfoTip>();
		DicParser dicRead = DicParser.Read( path );
		InfoTip info = null;
		while( dicRead.Next() )
		{
			info = new InfoTip();
			info.id = dicRead.GetInt( "id" );
			info.messageCode = dicRead.GetInt( "message_code" );
			if( info.id > MAX_INDEX ){
				MAX_INDEX = info.id;
			}
			dicData.Add( info.id, info );
		}
	}

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so this picks an id from 1 to MAX_INDEX.
	/// Every id in that range must exist, or the lookup throws.
	/// </summary>
	public static string GetRandomTip(){
		return dicData[Random.Range(1,MAX_INDEX+1)].message;
	}
}

public class InfoTip
{
	public int id;
	public int messageCode;

	public string message{
		get{ return DicMsg.ToMsg( messageCode ); }
	}
}
