/*
 * Helpers that work with the DicTest format. TestOut builds a three-entry DicTest in memory only.
 * TestIn parses txt/test directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDic {

	public GameDic(){}

	public static void TestOut()
	{
		DicTest _dic = new DicTest();
		_dic.listInfo = new List<InfoTest>();
		InfoTest _info1 = new InfoTest();
		_info1.index = 1;
		_info1.name = "haha";
		_dic.listInfo.Add(_info1);
		InfoTest _info2 = new InfoTest();
		_info2.index = 2;
		_info2.name = "haha2";
		_dic.listInfo.Add(_info2);
		InfoTest _info3 = new InfoTest();
		_info3.index = 3;
		_info3.name = "haha3";
		_dic.listInfo.Add(_info3);
	}

	public static void TestIn()
	{
		TextAsset _text = (TextAsset)Resources.Load("txt/test");

		// Unlike DicTest.MakeDictinary, this does not wrap the text, so it parses only when the
		// file is already an object with a listInfo field.
		DicTest _out = JsonUtility.FromJson<DicTest>(_text.text);
		foreach( InfoTest _info in _out.listInfo ){
		}
	}
}
