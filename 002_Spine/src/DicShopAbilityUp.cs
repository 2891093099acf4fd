/*
 * Loads ability-up shop items keyed by index, once per run, each with a duration, an item type and
 * a cost given as an item type and amount.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;


public class InfoShopAbilityUp
{
    public int index;
    public string name;
    public ItemType item_type;
    public float time;
    public ItemType cost_type;
    public int cost_value;
}

public class DicShopAbilityUp {
    public static Dictionary<int, InfoShopAbilityUp> dicData = null;

    public static void Ready( string path ) {

        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoShopAbilityUp>();

        DicParser dic = DicParser.Read(path);
        InfoShopAbilityUp infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoShopAbilityUp();

            infoBuf.index = dic.GetInt( "index" );
            infoBuf.name = dic.GetString( "name" );
            infoBuf.item_type = (ItemType)dic.GetInt( "item_type" );
            // Read with the invariant culture, so fractional times parse the same under any device
            // locale.
            infoBuf.time = dic.GetFloat("time");
            infoBuf.cost_type = (ItemType)dic.GetInt("cost_type");
            infoBuf.cost_value = dic.GetInt("cost_value");

            dicData.Add( infoBuf.index, infoBuf );
        }
    }

    /// <summary>
    /// Returns a new list of every item of the given type, empty when none match; Ready must have
    /// run first.
    /// </summary>
    public static List<InfoShopAbilityUp> GetListOfItemType(ItemType _type) {
        return dicData.Values.Where( x => x.item_type == _type ).ToList();
    }
}
