/*
 * Maps message ids to text for lookups by other tables, turning each literal backslash-n into a
 * line break. Ready loads a path unless that same path is already loaded, and ResetReady always
 * reloads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class DicMsg {
    private static Dictionary<int,string> dicData;
    public static bool isLoad = false;

    /// <summary>
    /// 딕셔너리에서 파싱하기
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static string ToMsg( int _id ) {
	    // A missing id, or a table not yet loaded, is caught and gives an empty string.
	    try {
			return dicData[ _id ];
	    } catch ( Exception) {
			return string.Empty;
	    }
    }

    static string mLastLoadedPath = string.Empty;

    public static void Ready(string path) {
        try {
            if ( dicData == null || mLastLoadedPath != path ) {
                mLastLoadedPath = path;
                dicData = new Dictionary<int, string>();

                DicParser dic = DicParser.Read(path);

                while (dic.Next()) {

                    if (dicData.ContainsKey(dic.GetInt("id"))) {
                        // 중복된 문구입니다.
                    }

                    // A repeated id makes Add throw; Ready's catch swallows it, keeping the rows
                    // read so far and leaving isLoad unchanged.
                    dicData.Add( dic.GetInt( "id" ), dic.GetString( "msg" ).Replace("\\n", "\n") );
                }
            }

            isLoad = true;
        } catch (Exception) {
        }
    }

    public static void ResetReady(string path) {
	    try {
			isLoad = false;
			// Needs a table from an earlier load, since Clear on null throws; errors here reach
			// the caller.
			dicData.Clear();

			mLastLoadedPath = path;
			dicData = new Dictionary<int, string>();

			DicParser dic = DicParser.Read(path);


			while (dic.Next()) {
	
			    if (dicData.ContainsKey(dic.GetInt("id"))) {
				    // 중복된 문구입니다.
			    }
	
				dicData.Add( dic.GetInt( "id" ), dic.GetString( "msg" ).Replace("\\n", "\n") );
			}
	
			isLoad = true;
	    } catch (Exception) {
			throw;
	    }
    }

}
