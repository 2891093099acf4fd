/*
 * Loads one introduction per hero, keyed by the index column, whose introduce text is a message id
 * resolved through DicMsg.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoHeroIntroduce
{
    public int id;
    public string introduce;
}

public class DicHeroIntroduce {
    public static Dictionary<int, InfoHeroIntroduce> dicData = null;

    public static void Ready( string path ) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoHeroIntroduce>();

        DicParser dic = DicParser.Read(path);

        InfoHeroIntroduce infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoHeroIntroduce();

            infoBuf.id = dic.GetInt("index");
            infoBuf.introduce = dic.GetString("introduce");
            
            // A repeated index makes Add throw and stops the load.
            dicData.Add( infoBuf.id, infoBuf );
        }
    }


    /// <summary>
    /// Unknown heroes give an empty string; a non-numeric introduce cell makes int.Parse throw.
    /// </summary>
    public static string GetIntroduce( int _heroId ) {
        if ( !dicData.ContainsKey(_heroId) )
            return string.Empty;

        return DicMsg.ToMsg( int.Parse(dicData[_heroId].introduce) );
    }
}
