/*
 * Loads quest rows keyed by index, once per run, holding a quest value, message ids for title and
 * description, and three reward amounts each paired with a reward_demand_ic value. GetTitle and
 * GetDesc turn the stored ids into text through DicMsg.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoQuest
{
    public int index;
    public int quest_value;
    public string title;
    public string desc;

    public int reward_sp;
    public int reward_demand_ic_sp;
    public int reward_evolution;
    public int reward_demand_ic_evolution;
    public int reward_hero;
    public int reward_demand_ic_hero;
}

public class DicQuest {
    public static Dictionary<int, InfoQuest> dicData = null;

    public static void Ready( string path ) {

        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoQuest>();

        DicParser dic = DicParser.Read(path);
        InfoQuest infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoQuest();

            // A repeated index makes Add throw, leaving only the rows read so far in the table.
            infoBuf.index = dic.GetInt( "index" );
            infoBuf.quest_value = dic.GetInt( "quest_value" );
            infoBuf.title = dic.GetString( "title" );
            infoBuf.desc = dic.GetString( "desc" );

            infoBuf.reward_sp = dic.GetInt( "reward_sp" );
            infoBuf.reward_demand_ic_sp = dic.GetInt( "reward_demand_ic_sp" );
            infoBuf.reward_evolution = dic.GetInt( "reward_evolution" );
            infoBuf.reward_demand_ic_evolution = dic.GetInt( "reward_demand_ic_evolution" );
            infoBuf.reward_hero = dic.GetInt( "reward_hero" );
            infoBuf.reward_demand_ic_hero = dic.GetInt( "reward_demand_ic_hero" );

            dicData.Add( infoBuf.index, infoBuf );
        }
    }

    /// <summary>
    /// An unknown index throws from the dictionary and a non-numeric title cell from int.Parse; an
    /// id missing from DicMsg gives an empty string.
    /// </summary>
    public static string GetTitle( int _index ) {
        return DicMsg.ToMsg( int.Parse(dicData[_index].title) );
    }

    public static string GetDesc( int _index ) {
        return DicMsg.ToMsg( int.Parse(dicData[_index].desc) );
    }
}
