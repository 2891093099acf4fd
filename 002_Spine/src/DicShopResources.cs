/*
 * Builds a static dictionary of shop resource entries from the JSON array in the
 * txt/shop_resources resource. The array is wrapped as a listInfo field because JsonUtility cannot
 * parse a top-level array. MakeDictinary must run before GetList, and it loads the file only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class DicShopResoucres{

	public List<InfoShopResources> listInfo;

	public static Dictionary<int, InfoShopResources> dicData = null;

	public static void MakeDictinary()
	{
		if( dicData == null ){
			dicData = new Dictionary<int, InfoShopResources>();

			TextAsset _text = (TextAsset)Resources.Load("txt/shop_resources");
			DicShopResoucres _out = JsonUtility.FromJson<DicShopResoucres>("{\"listInfo\":"+_text.text+"}");
			foreach( InfoShopResources info in _out.listInfo ){
				dicData.Add(info.index, info);
			}
		}
	}

	/// <summary>
	/// Scans every entry and returns a new list of the ones whose item_type matches, in the
	/// dictionary's enumeration order. The list is empty when nothing matches.
	/// </summary>
	public static List<InfoShopResources> GetList( ItemType _type ){
		List<InfoShopResources> list = new List<InfoShopResources>();
		foreach( KeyValuePair<int, InfoShopResources> pair in dicData ){
			if( pair.Value.item_type == _type ){
				list.Add( pair.Value );
			}
		}
		return list;
	}
}

[System.Serializable]
public class InfoShopResources{
	public int index;
	public ItemType item_type;
	public string reward_count;
	public string reward_event_count;
	public int cost;
	public int fix;
	public string start_date;
	public string end_date;
}
