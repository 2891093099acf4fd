/*
 * Maps a rebirth count to a story boss present, using the JSON array in txt/story_boss_present.
 * GetNextIndex finds the next rebirth count after a given one. The dictionary is created up front,
 * so MakeDictinary guards on Count == 0, and an empty file is read again on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DicStoryBossPresent{

	public List<InfoStoryBossPresent> listInfo;
	
	public static Dictionary<int, InfoStoryBossPresent> dicData = new Dictionary<int, InfoStoryBossPresent>();
	
	public static void MakeDictinary()
	{
		if( dicData.Count == 0 ){
			
			TextAsset _text = (TextAsset)Resources.Load("txt/story_boss_present");
			DicStoryBossPresent _out = JsonUtility.FromJson<DicStoryBossPresent>("{\"listInfo\":"+_text.text+"}");

			foreach( InfoStoryBossPresent info in _out.listInfo ){
				dicData.Add(info.rebirth, info);
			}
			
		}
	}

	/// <summary>
	/// Returns the first rebirth greater than _index in enumeration order, or _index itself if none
	/// is greater. With entries 5, 10, 20 and _index 7, the result is 10.
	/// </summary>
	public static int GetNextIndex(int _index)
	{
		int next = _index;
		foreach( KeyValuePair<int, InfoStoryBossPresent> pair in dicData ){
			int rebirth = pair.Value.rebirth;
			if( rebirth > next ){
				next = rebirth;
				break;
			}
		}
		return next;
	}
}

[System.Serializable]
public class InfoStoryBossPresent{
	public int rebirth;
	public int stage;
	public int hero_id;
	public int number;
}
