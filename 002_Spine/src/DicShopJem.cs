/*
 * Loads gem shop entries keyed by index, once per run, each with reward counts, a product id per
 * store and a sale window from start_date to end_date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using UnityEngine;


public class InfoShopJem
{
    public int index;
    public int reward_count;
    public int reward_event_count;
    public string onestore_id;
    public string google_id;
    /// <summary>
    /// Set per instance when the entry is created: without dates in the file, the window runs from
    /// 100 days before PRealDate.Time to 100 days after it.
    /// </summary>
    public DateTime start_date = PRealDate.Time - TimeSpan.FromDays(100);
    public DateTime end_date = PRealDate.Time + TimeSpan.FromDays(100);
}

public class DicShopJem {
    public static Dictionary<int, InfoShopJem> dicData = null;

    public static void Ready( string path ) {

        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoShopJem>();

        DicParser dic = DicParser.Read(path);
        InfoShopJem infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoShopJem();

            infoBuf.index = dic.GetInt("index");
            infoBuf.reward_count = dic.GetInt( "reward_count" );
            infoBuf.reward_event_count = dic.GetInt( "reward_event_count" );
            infoBuf.onestore_id = dic.GetString( "onestore_id" );
            infoBuf.google_id = dic.GetString( "google_id" );

            // A "0" cell keeps the open default; any other text is parsed with the invariant
            // culture.
            if ( !dic.GetString( "start_date").Equals("0") )
                infoBuf.start_date = Convert.ToDateTime( dic.GetString( "start_date" ), CultureInfo.InvariantCulture );
            // Checked on its own, so a row may set only one end of the window and keep the default
            // for the other.
            if ( !dic.GetString("end_date").Equals("0") )
                infoBuf.end_date = Convert.ToDateTime( dic.GetString( "end_date" ), CultureInfo.InvariantCulture );
            // A repeated index makes Add throw.
            dicData.Add( infoBuf.index, infoBuf );
        }
    }
}
