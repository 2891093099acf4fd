/*
 * Reads auto-shop entries from a JSON array resource into a static table keyed by index. Entries
 * of type Auto_RndItem also get their extra1 text split into two index-aligned lists of item types
 * and counts. GetAnyItem and GetList then search the table by item type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class InfoShopAuto
{
    public int index;
    public ItemType item_type;
    public int time;
    public int cost_value;
    public string extra1;

    public List<ItemType> listAutoRndItemsType;
    public List<int> listAutoRndItemsCount;
}

public class DicShopAuto {
    public static Dictionary<int, InfoShopAuto> dicData = new Dictionary<int, InfoShopAuto>();

    public List<InfoShopAuto> listInfo;

    public static void MakeDictinary() {
        if ( dicData.Count == 0 ) {
            TextAsset text = Resources.Load<TextAsset>( "txt/shop_auto" );
            DicShopAuto dic = JsonUtility.FromJson<DicShopAuto>( "{\"listInfo\":" + text.text + "}" );

            foreach( InfoShopAuto auto in dic.listInfo ) {
                dicData.Add( auto.index, auto );

                if ( auto.item_type == ItemType.Auto_RndItem ) {
                    auto.listAutoRndItemsCount = new List<int>();
                    auto.listAutoRndItemsType = new List<ItemType>();

                    // extra1 holds type:count pairs joined by '_': "3:10_5:2" gives types 3 and 5
                    // with counts 10 and 2; a pair without ':' or with non-numeric parts throws.
                    string[] splits = auto.extra1.Split('_');
                    for ( int i = 0; i < splits.Length; ++i ) {
                        string[] oneItem = splits[i].Split(':');
                        ItemType type = (ItemType)(int.Parse( oneItem[0] ));
                        int count = int.Parse(oneItem[1]);

                        auto.listAutoRndItemsType.Add( type );
                        auto.listAutoRndItemsCount.Add( count );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first match in dictionary enumeration order, or null when no entry has that
    /// type.
    /// </summary>
    public static InfoShopAuto GetAnyItem(ItemType _type) {
        foreach( KeyValuePair<int, InfoShopAuto> item in dicData ) {
            if( item.Value.item_type == _type ) {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns every match, or an empty list.
    /// </summary>
    public static List<InfoShopAuto> GetList(ItemType _type) {
        List<InfoShopAuto> results = new List<InfoShopAuto>();
        foreach (KeyValuePair<int, InfoShopAuto> item in dicData) {
            if (item.Value.item_type == _type) {
                results.Add(item.Value);
            }
        }
        return results;
    }
}
