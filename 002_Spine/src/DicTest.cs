/*
 * Loads the JSON array in txt/test into a static index-to-InfoTest dictionary. The array is
 * wrapped as listInfo so that JsonUtility can parse it. The file is read only while the dictionary
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class DicTest{
	
	public List<InfoTest> listInfo;
	
	public static Dictionary<int, InfoTest> dicData = new Dictionary<int, InfoTest>();
	
	public static void MakeDictinary()
	{
		if( dicData.Count == 0 ){
			
			TextAsset _text = (TextAsset)Resources.Load("txt/test");
			DicTest _out = JsonUtility.FromJson<DicTest>("{\"listInfo\":"+_text.text+"}");

			foreach( InfoTest info in _out.listInfo ){
				dicData.Add(info.index, info);
			}
			
		}
	}
}

[System.Serializable]
public class InfoTest{
	public int index;
	public string name;
}
