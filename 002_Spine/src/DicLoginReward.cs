/*
 * Loads one login reward per day number from a tab-separated resource, once per run, keeping the
 * highest day in MAX_DAY; item_type is cast straight from its integer.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoLoginReward {
    public int day;             // 보상 일
    public ItemType itemType;   // 보상 품목
    public int value;           // 보상 갯수
    public string extra1;       // extra1
}

public class DicLoginReward {

    public static Dictionary<int, InfoLoginReward> dicData = null;

    /// <summary>
    /// 보상 일 수 최대
    /// </summary>
    public static int MAX_DAY { get; private set; }

    public static void Ready(string path) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoLoginReward >();

        DicParser dic = DicParser.Read(path);

        InfoLoginReward info = null;

        while ( dic.Next() ) {
            info = new InfoLoginReward();

            info.day = dic.GetInt( "day" );
            info.itemType = (ItemType)dic.GetInt( "item_type" );
            info.value = dic.GetInt( "value" );
            info.extra1 = dic.GetString( "extra1" );

            if ( info.day > MAX_DAY ) {
                MAX_DAY = info.day;
            }

            // Keyed by day, so two rows for one day make Add throw; days 1 to 7 give MAX_DAY 7.
            dicData.Add( info.day, info );
        }
    }

}
