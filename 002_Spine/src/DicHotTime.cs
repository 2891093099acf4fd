using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using UnityEngine;


/// <summary>
/// One timed event; the dates come from text parsed with the invariant culture.
/// </summary>
public class InfoHottime
{
    public int index;
    public int event_type;
    public DateTime start_date;
    public DateTime end_date;
    public float value;
    public string desc;
}

public class DicHottime : MonoBehaviour {
    public static Dictionary<int, InfoHottime> dicData = null;

    public static InfoHottime GetInfo( int _index ) {

        if ( dicData.ContainsKey( _index ) ) {
            return dicData[_index];
        }

        return null;
    }

    /// <summary>
    /// The _time argument is not passed on; the check uses IxvedexCal.IsInTime with only the start
    /// and end dates.
    /// </summary>
    public static List<InfoHottime> IsHotTimes(DateTime _time) {
        List<InfoHottime> results = new List<InfoHottime>();
        foreach( KeyValuePair<int, InfoHottime> pair in dicData ) {
            // Every loaded event whose window IsInTime accepts is returned, so overlapping events
            // all appear.
            if ( IxvedexCal.IsInTime( pair.Value.start_date, pair.Value.end_date) )
                results.Add(pair.Value);
        }
        return results;
    }

    /// <summary>
    /// Loads once; later calls with another path do nothing.
    /// </summary>
    public static void Ready( string path ) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoHottime>();

        DicParser dic = DicParser.Read(path);
        InfoHottime infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoHottime();

            infoBuf.index = dic.GetInt( "index" );
            infoBuf.event_type = dic.GetInt( "event_type" );
            // Convert.ToDateTime uses the invariant culture, so the date text reads the same on
            // every device locale.
            infoBuf.start_date = Convert.ToDateTime( dic.GetString( "start_date" ), CultureInfo.InvariantCulture );
            infoBuf.end_date = Convert.ToDateTime( dic.GetString( "end_date" ), CultureInfo.InvariantCulture );
            infoBuf.value = dic.GetFloat( "value" );
            infoBuf.desc = dic.GetString( "desc" );

            dicData.Add( infoBuf.index, infoBuf );
        }
    }

}
