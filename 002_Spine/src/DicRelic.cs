/*
 * Reads relics from a JSON array resource into a static table keyed by id, which the getters
 * filter or look up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[System.Serializable]
public class InfoRelic
{
    public int id;
    public string name;
    public int apply_position;
    public string icon_name;
    public int option_1;
}

public class DicRelic {

    public static Dictionary<int, InfoRelic> dicData = new Dictionary<int, InfoRelic>();

    public List<InfoRelic> listInfo;

    public static void MakeDictinary() {
        // Loading happens only while the table is empty, so a file with no relics is read again on
        // every call.
        if ( dicData.Count == 0 ) {
            TextAsset text = Resources.Load<TextAsset>( "txt/relic" );
            // JsonUtility cannot parse a bare top-level array, so the text is wrapped as the
            // listInfo field of this class.
            DicRelic dic = JsonUtility.FromJson<DicRelic>( "{\"listInfo\":" + text.text + "}" );

            foreach( InfoRelic relic in dic.listInfo ) {
                dicData.Add( relic.id, relic );
            }
        }
    }

    public static List<InfoRelic> GetRelicByPosition(int _position) {
        return dicData.Values.Where( x => x.apply_position == _position ).ToList();
    }

    public static string GetName(int _id) {
        if ( !dicData.ContainsKey( _id ) )
            return string.Empty;

        return DicMsg.ToMsg(int.Parse(dicData[_id].name));
    }

    public static InfoRelic GetInfo( int _id ) {

        if ( dicData.ContainsKey( _id ) ) {
            return dicData[_id];
        }

        return null;
    }
}
