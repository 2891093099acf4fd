using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using UnityEngine;


/// <summary>
/// 데이터를 Key Tab Value로 구분하는 규칙을 정하고, 데이터를 딕셔너리에 넣는.
/// </summary>
public class DicParser {

    /// <summary>
    /// The path is a Resources path without an extension; a missing asset makes text null and
    /// Parsing throws.
    /// </summary>
    public static DicParser Read(string _path) {
        TextAsset text = Resources.Load<TextAsset>(_path);

        DicParser dic = new DicParser();
        dic.Parsing(text.text);

        return dic;
    }

	// key 인덱스 위치
	Dictionary<string, int> mKeyIndex;
    // 원본 데이터 리스팅
    List<List<string>> mListDatas;

	int mIndex = -1;
    
    /// <summary>
    /// The first line is the header and maps each column name to its position; duplicate names
    /// throw.
    /// </summary>
    public void Parsing(string _txt) {
		this.mIndex = -1;
		this.mKeyIndex = new Dictionary<string, int>();
        this.mListDatas = new List<List<string>>();

        // txt 파일 데이터 파싱하기
        StringReader sr = new StringReader( _txt );

		string temp = sr.ReadLine();
		string[] tempKeys = temp.Split('\t');

		for (int i = 0; i < tempKeys.Length; ++i) {
			mKeyIndex.Add(tempKeys[i], i);
		}

        string strBuffer;
        List<string> listStrBuffer = null;
        
        while( (strBuffer = sr.ReadLine()) != null ) {
            // The first blank line ends the data, so any rows after it are ignored.
            if ( string.IsNullOrEmpty(strBuffer) )
                break;

            // Lines starting with "//" are comments and never count as rows.
            if ( strBuffer.StartsWith( "//" ) )
                continue;

            listStrBuffer = new List<string>( strBuffer.Split('\t') );
            mListDatas.Add( listStrBuffer );
        }
        sr.Close();
    }

    /// <summary>
    /// 딕셔너리에 다음 데이터가 존재하는?
    /// </summary>
	public bool Next() {
		// Call Next before the first Get; mIndex starts at -1.
		this.mIndex++;

		if ( mIndex >= this.mListDatas.Count )
			return false;

		return true;
	}

    /// <summary>
    /// 키가 데이터 파일에 있는지 확인
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
	public bool GetExist( string key ) {
        if( this.mKeyIndex.ContainsKey( key ) )
            return true;
        return false;
	}
	/// <summary>
	/// key 값을 가진 value를 int로 변환하여 리턴
	/// </summary>
	public int GetInt( string key ) {
		try {
			// An unknown key or a short row throws, as does a non-integer cell, including an empty
			// one.
			return int.Parse( mListDatas[mIndex][mKeyIndex[key]] );
		}
		catch (System.Exception ) {
			throw;
		}
	}
	public long GetLong(string key) {
		return long.Parse(mListDatas[mIndex][mKeyIndex[key]]);
	}
    /// <summary>
    /// key 값을 가진 value를 리턴
    /// </summary>
	public string GetString( string key ) {
		return mListDatas[mIndex][mKeyIndex[key]];
	}
	public bool GetBool(string key) {
		// Only "1" counts as true; "true" or "yes" give false.
		if (mListDatas[mIndex][mKeyIndex[key]].ToLower().Equals("1"))
			return true;

		return false;
	}

	/// <summary>
	/// key 값을 가진 value를 float로 변환하여 리턴
	/// </summary>
	public float GetFloat( string key ) {
		// Uses the invariant culture, so "1.5" reads the same in every locale.
		return float.Parse(mListDatas[mIndex][mKeyIndex[key]], CultureInfo.InvariantCulture);
	}
}
