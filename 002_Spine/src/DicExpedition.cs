/*
 * Loads expedition rows from a tab-separated resource into a static table keyed by index, once per
 * run, and serves them through GetInfo. Each row yields a time, names split on ';', two item
 * counts and hero rewards read from numbered hero_i, hero_percent_i and hero_count_i columns. Each
 * reward keeps its own percent and the running sum up to it, so the last entry holds the row's
 * total.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoExpedition
{
    // index
    public int index;
    // 파견 시간
    public int time;
    // 떠돌이 영웅 이름
    public string[] names;
    // 진급석 갯수
    public int gradestone_count;
    // 소울 파우더 갯수
    public int sp_count;
    // 랜덤 영웅 보상들
    public List<RewardHero> rewardHeroes;
}

public class RewardHero
{
    // 영웅 id
    public int heroId;
    // 영웅 보상 퍼센트
    public float percent;
    // 영웅 보상 퍼센트 총합
    public float totalPercent;
    // 영웅 갯수
    public int hero_count;
}

public class InfoExpeditionLock
{
    public int index;
    public Dictionary<int, int> rebirth_unlockcount;
}

public class DicExpedition : MonoBehaviour {
    public static Dictionary<int, InfoExpedition> dicData = null;
    public static Dictionary<int, InfoExpeditionLock> dicData_unlock;

    // 한 파견에서 최대 나올 수 있는 영웅 갯수
    const int MAX_REWARD_HERO_COUNT = 10;

    /// <summary>
    /// Returns null for an unknown index; Ready must have run first, since a null table throws
    /// here.
    /// </summary>
    public static InfoExpedition GetInfo( int _index ) {

        if ( dicData.ContainsKey( _index ) ) {
            return dicData[_index];
        }
        
        return null;
    }

    /// <summary>
    /// Once the table exists, a later call does nothing, even with another path; a repeated index
    /// makes Add throw.
    /// </summary>
    public static void Ready( string path ) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoExpedition>();

        DicParser dic = DicParser.Read(path);
        InfoExpedition infoBuf = null;

        while( dic.Next() ) {
            infoBuf = new InfoExpedition();

            infoBuf.index = dic.GetInt( "index" );

            // 떠돌이 영웅 추출
            string names = dic.GetString("name");

            infoBuf.names = names.Split(';');

            infoBuf.time = dic.GetInt( "time" );
            infoBuf.gradestone_count = dic.GetInt("gradestone_count");
            infoBuf.sp_count = dic.GetInt( "sp_count" );


            // 영웅 보상들
            infoBuf.rewardHeroes = new List<RewardHero>(MAX_REWARD_HERO_COUNT);

            float totalPercent = 0;

            // Tries hero_0 through hero_10; GetExist checks the header, so the loop stops at the
            // first missing hero_i column, the same for every row.
            for (int i = 0; i <= MAX_REWARD_HERO_COUNT; ++i) {
                string heroKey = "hero_";
                string percentKey = "hero_percent_";
                string countKey = "hero_count_";

                heroKey += i.ToString();
                percentKey += i.ToString();
                countKey += i.ToString();

                // 수가 더 없으면 나간다.
                if( dic.GetExist(heroKey) == false )
                    break;
                
                // 영웅 id가 0이거나 퍼센트가 0이면 무시
                if (dic.GetInt(heroKey) == 0 || dic.GetFloat(percentKey) == 0 )
                    continue;

                // 영웅 보상
                RewardHero rhero = new RewardHero();
                rhero.heroId = dic.GetInt(heroKey);
                rhero.percent = dic.GetFloat(percentKey);
                totalPercent += rhero.percent;
                rhero.hero_count = dic.GetInt(countKey);
                // Cumulative: percents 30, 0 and 50 give two entries with totals 30 and 80, since
                // the zero one is skipped before the sum.
                rhero.totalPercent = totalPercent;

                // 리스트에 밀어넣기
                infoBuf.rewardHeroes.Add(rhero);
            }

            // 리스트에 밀어넣기
            dicData.Add( infoBuf.index, infoBuf );
        }
    }

}
