/*
 * Loads product prices keyed by a string id, once per run, with a Korean and a US cost per
 * product.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoProduct
{
    public string id;
    public float cost_kr;
    public float cost_us;
}

public class DicProduct {

    public static Dictionary<string, InfoProduct> dicData = null;

    public static void Ready( string path ) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<string, InfoProduct>();

        DicParser dic = DicParser.Read(path);

        InfoProduct infoBuf = null;

        while( dic.Next() ) {

            infoBuf = new InfoProduct();

            infoBuf.id = dic.GetString("id");
            // GetFloat uses the invariant culture, so a decimal point reads the same on every
            // device.
            infoBuf.cost_kr = dic.GetFloat("cost_kr");
            infoBuf.cost_us = dic.GetFloat("cost_us");
            
            // A repeated id makes Add throw.
            dicData.Add( infoBuf.id, infoBuf );
        }
    }


    /// <summary>
    /// KR gives cost_kr; EN and every other language give cost_us, and an unknown id gives 0.
    /// </summary>
    public static float GetCost(string _id) {
        if ( dicData.ContainsKey(_id) ) {
            switch( GameBase.e_LANGUAGE_TYPE ) {
                case E_LANGUAGE_TYPE.KR:
                    return dicData[_id].cost_kr;

                case E_LANGUAGE_TYPE.EN:
                    return dicData[_id].cost_us;
            }
            return dicData[_id].cost_us;
        }
        return 0;
    }
}
