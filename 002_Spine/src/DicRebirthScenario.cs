/*
 * Loads scenario text keyed by the boss stage it belongs to, once per run, tracking the highest
 * stage in MAX_INDEX.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class InfoRebirthScenario
{
    public int kill_boss_stage;
    public string scenario;
}

public class DicRebirthScenario {

    public static Dictionary<int, InfoRebirthScenario> dicData = null;

    /// <summary>
    /// 시나리오 보스 스테이지 최대
    /// </summary>
    public static int MAX_INDEX { get; private set; }

    public static void Ready(string path) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoRebirthScenario>();

        DicParser dic = DicParser.Read(path);

        InfoRebirthScenario info = null;

        // Starting at 1 keeps MAX_INDEX at least 1: stages 5, 12, 8 give 12, and an empty file
        // gives 1.
        MAX_INDEX = 1;

        while ( dic.Next() ) {
            info = new InfoRebirthScenario();

            info.kill_boss_stage = dic.GetInt( "kill_boss_stage" );
            info.scenario = dic.GetString( "scenario" );

            // A repeated stage makes Add throw.
            dicData.Add( info.kill_boss_stage, info );

            if ( info.kill_boss_stage > MAX_INDEX )
                MAX_INDEX = info.kill_boss_stage;
        }
    }

}
