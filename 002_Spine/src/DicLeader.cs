/*
 * Loads leader rows from a tab-separated resource into a static table keyed by id, once per run,
 * and records the largest id in MAX_INDEX. The display name is looked up in DicMsg from nameCode
 * on every read of name.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoLeader
{
    public int id;
    public int nameCode;
    public int position;
    public int position_name;

    public string name {
        get {
            return DicMsg.ToMsg( nameCode );
        }
    }

    public string atlasName;
}

public class DicLeader {

    public static Dictionary<int, InfoLeader > dicData = null;

    /// <summary>
    /// 리더 인덱스 수 최대
    /// </summary>
    public static int MAX_INDEX { get; private set; }

    public static void Ready(string path) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoLeader >();

        DicParser dic = DicParser.Read(path);

        InfoLeader info = null;

        while ( dic.Next() ) {
            info = new InfoLeader();

            info.id = dic.GetInt( "id" );
            info.nameCode = dic.GetInt( "name" );
            info.position = dic.GetInt( "position" );
            info.atlasName = dic.GetString( "atlas_name" );
            info.position_name = dic.GetInt( "position_name" );

            // MAX_INDEX starts at 0, so ids 3, 1, 7 leave 7, while a file with no positive id
            // leaves 0.
            if ( info.id > MAX_INDEX ) {
                MAX_INDEX = info.id;
            }

            dicData.Add( info.id, info );
        }
    }

}
