/*
 * Answers static questions about boss stages from the DicBoss and DicRebirthScenario tables and
 * from progress stored in DataManager. Boss stages are multiples of 10. GetBossIndex maps a stage
 * to a DicBoss key. While bosses are locked by rebirth count or by an unwatched rebirth scenario,
 * only stages up to GetAllowedBossStageByRebirth qualify. Once unlocked, stages past the last boss
 * wrap around. Kill records and watched boss scenarios live in a DataManager list and a
 * DataManager dictionary that these methods read and write directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossManager : MonoBehaviour
{
    public static BossManager ins { get; private set; }

    void Awake()
    {
        ins = this;
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public static int GetBossId(int _stage)
    {
        int _bossIndex = GetBossIndex(_stage);
        if (DicBoss.dicData.ContainsKey(_bossIndex))
        {
            return DicBoss.dicData[_bossIndex].bossId;
        }

        // 0 means the stage has no boss, whether it is not a multiple of 10, is locked or has no
        // table entry.
        return 0;
    }

    public static bool IsBossDeadStage(int _stage)
    {
        //킬된 스테이지 리스트
        if (DataManager.ins.list_bossstage_kill.Contains(_stage))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Returns the most recently added kill, not the highest stage, and 0 when nothing is recorded.
    /// </summary>
    public static int lastKillBossSccenario
    {
        get
        {
            if(DataManager.ins.list_bossstage_kill.Count==0)
            {
                return 0;
            }

            int _count = DataManager.ins.list_bossstage_kill.Count;
            return DataManager.ins.list_bossstage_kill[_count - 1];
        }        
    }
    public static void AddKillBossScenarioStage(int _stage)
    {
        // Keeps the kill list free of duplicates, so GetBossClearCount counts distinct stages.
        if (!DataManager.ins.list_bossstage_kill.Contains(_stage))
        {
            DataManager.ins.list_bossstage_kill.Add(_stage);
        }
    }

    /// <summary>
    /// Returns true (locked) when the stage is not a multiple of 10, has no rebirth scenario entry,
    /// or its boss's rebirth scenario is unwatched; it reads DicBoss.dicData[_stage] by indexer, so
    /// such a stage must also be a DicBoss key.
    /// </summary>
    static bool IsBossLockByRebirthScenario(int _stage)
    {
        //진입시 10으로 나누어서 나머지 ?? 에 인덱스딕셔너리가 있으면 유효한 보스스테이지
        if (_stage % 10 != 0)
        {
            return true;
        }

        if (!DicRebirthScenario.dicData.ContainsKey(_stage))
        {
            return true;
        }

        var _idx = DicBoss.dicData[_stage].rebirth_scenario;
        if (!RebirthScenarioManager.ins.IsWatched(_idx))
        {
            return true;
        }

        return false;
    }

    public static bool IsBossScenarioBoss(int _stage, int _bossId)
    {
        //진입시 10으로 나누어서 나머지 ?? 에 인덱스딕셔너리가 있으면 유효한 보스스테이지
        if (!DicBoss.dicData.ContainsKey(_stage))
        {
            return false;
        }

        // Compares against GetBossId, so a stage that is a DicBoss key but currently locked yields
        // id 0 and never matches a real boss.
        var _id = GetBossId(_stage);
        if (_id == _bossId)
        {            
            return true;
        }
        return false;
    }
    public static int GetBossClearCount()
    {
        return DataManager.ins.list_bossstage_kill.Count;
    }
    public static void DebugSetBossClear(int _n)
    {
        DataManager.ins.list_bossstage_kill = new List<int>();
        // Marks every tenth stage up to _n as killed, e.g. _n = 35 gives [10, 20, 30].
        for (int i=10; i<=_n;i+=10)
        {
            DataManager.ins.list_bossstage_kill.Add(i);
        }
    }

    public static int GetBossIndex(int _stage)
    {
        if (_stage % 10 != 0)
        {
            return 0;
        }

        //환생이벤트로 보스잠금 OR 환생스토리로 잠김..
        if (IsBossLockByRebirth() || IsBossLockByRebirthScenario(_stage))
        {
            int _allowedStage = GetAllowedBossStageByRebirth();

            // While locked, a stage beyond the highest allowed boss stage has no boss at all
            // rather than wrapping.
            if (_stage <= _allowedStage)
            {
                if (DicBoss.dicData.ContainsKey(_stage))
                {
                    return _stage;
                }

                return 0;
            }

            return 0;
        }
        //환생이벤트 보스도 해금되어있는 상황..
        else
        {
            int _bossMaxStage = DicBoss.dicData[DicBoss.MAX_STAGE_INDEX].stage;
            int _mod = _stage;
            //변하지 않을때까지 반복
            for (; _mod > _bossMaxStage; _mod -= _bossMaxStage) ;

            //현재 몹의 인덱스는 10으로 나누어 나머지가 떨어진 숫자임
            if (DicBoss.dicData.ContainsKey(_mod))
            {
                return _mod;
            }

            return 0;
        }
    }
    public static int GetAllowedBossStageByRebirth()
    {
        // Walks bosses in dictionary enumeration order and stops at the first whose rebirth count
        // or scenario is not satisfied, so a satisfied boss after such a gap does not count; 0 if
        // the first already fails.
        int _seekingStage = DataManager.ins.rebirthCount;

        int _lastAllowedBossStage = 0;

        foreach (var item in DicBoss.dicData)
        {
            var _boss = item.Value;

            //해당 "환생" 카운트를 만족하고 + 환생스토리 감상이 끝났다면..?
            //다음 스테이지를 작성한다.
            var _imago = _boss.rebirth_scenario;
            if (_seekingStage >= _boss.rebirthCount
                && RebirthScenarioManager.ins.IsWatched(_imago))
            {
                _lastAllowedBossStage = _boss.stage;
            }
            //횟수를 못밪추거나 환생스토리 감상도 못했으면 ... 이 순차로그는 break처리.
            else
            {
                break;
            }
        }

        return _lastAllowedBossStage;
    }
    public static bool IsBossLockByRebirth()
    {
        int _rebirthCnt = DataManager.ins.rebirthCount;
        // Bosses are fully unlocked only once the rebirth count reaches the requirement of the
        // entry at MAX_STAGE_INDEX.
        int _neededRebrithCnt = DicBoss.dicData[DicBoss.MAX_STAGE_INDEX].rebirthCount;

        if (_rebirthCnt >= _neededRebrithCnt)
        {
            return false;
        }

        return true;
    }

    public static bool IsWatchedBossStageScenaerio(int _stageIndex)
    {
        var _dic = DataManager.ins.dic_bossStage_watched_scenario;

        // Reading has a side effect: an unseen key is inserted as false in the DataManager
        // dictionary.
        if (!_dic.ContainsKey(_stageIndex))
        {
            _dic.Add(_stageIndex, false);
        }

        return _dic[_stageIndex];
    }
    public static void AddWatchedBossScenarioStage(int _bossStageIndex)
    {
        var _dic = DataManager.ins.dic_bossStage_watched_scenario;

        _dic[_bossStageIndex] = true;
    }

    public static bool HasBossScenarioStage()
    {
        // True only when the current stage is a boss stage, maps to a boss index and that index's
        // scenario is unwatched; the watched flags are keyed by boss index, not by the raw stage.
        if (IxvedexStage.IsBossStage(DataManager.ins.stage))
        {
            var _idx = GetBossIndex(DataManager.ins.stage);
            if (_idx == 0)
            {
                return false;
            }

            if (IsWatchedBossStageScenaerio(_idx))
            {
                return false;
            }

            return true;
        }
        return false;
    }
}
