/*
 * Builds a help table from a tab-separated resource in which several rows can share one index. The
 * first row for an index sets its tab name, and every row adds its content text under its name.
 * The getters read that table by index, so Ready must run first.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoHelp
{
    public int index;
    public string tab;
    // string: name, List<string>:Content
    public Dictionary<string, List<string>> content;
}

public class DicHelp {
    public static Dictionary<int, InfoHelp> dicData = null;

    public static string GetTabName( int _index ) {
        if ( dicData.ContainsKey( _index ) ) {
            return dicData[_index].tab;
        }
        return string.Empty;
    }

    public static Dictionary<string, List<string>> GetName( int _index ) {
        if ( dicData.ContainsKey( _index ) ) {
            return dicData[_index].content;
        }
        return null;
    }

    public static int GetSize() {
        return dicData.Count;
    }

    public static int GetContentSize(int _index) {
        // Unlike the other getters, an unknown index throws here instead of returning a default.
        return dicData[_index].content.Count;
    }

    public static void Ready( string path ) {

        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoHelp>();

        DicParser dic = DicParser.Read(path);

        while( dic.Next() ) {
            int idx = dic.GetInt("index");

            InfoHelp info = null;

            // Later rows reuse the entry made by the first row for this index, so their tab column
            // is ignored.
            if ( dicData.ContainsKey( idx ) ) {
                info = dicData[idx];
            }
            else {
                // 데이터가 없으면 등록
                info = new InfoHelp();
                info.index = dic.GetInt("index");
                info.tab = dic.GetString("tab");
            }

            // Content

            if ( info.content == null )
                info.content = new Dictionary<string, List<string>>();

            string name = dic.GetString("name");

            // Texts under one name keep file order: names A, A, B give A with two texts and B with
            // one.
            if ( info.content.ContainsKey( name ) ) {
                info.content[name].Add( dic.GetString("content") );
            }
            else {
                info.content.Add( name, new List<string>() );
                info.content[name].Add( dic.GetString("content") );
            }

            if ( !dicData.ContainsKey( info.index ) )
                dicData.Add( info.index, info );
        }
    }
}
