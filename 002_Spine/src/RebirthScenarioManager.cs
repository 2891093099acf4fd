using System.Collections.Generic;
using UnityEngine;

public class RebirthScenarioManager : MonoBehaviour
{
    public static RebirthScenarioManager ins { get; private set; }
    void Awake()
    {
        RebirthScenarioManager.ins = this;
    }
    void OnDestroy()
    {
        if (RebirthScenarioManager.ins == this)
            RebirthScenarioManager.ins = null;
    }

    #region 필요할 때 데이터를 처리한다.
    /// <summary>
    /// 다음 시나리오가 존재한다면 되돌려준다. (스테이지가 끝나는 시점에 체크한다.)
    /// </summary>
    public bool HasRebirthScenario(int _lastKillBossScenario)
    {
        // "_lastKillBossScenario"는 마지막으로 처치한 보스인데 이 보스의 시나리오를 보았는지 판단한다.

        // 새로 발견한 것이 없으면
        if (DataManager.ins.completeScenarios1.Contains(_lastKillBossScenario))
            return false;

        // 새로 발견한 것이 존재하면...
        if (DicRebirthScenario.dicData.ContainsKey(_lastKillBossScenario))
            return true;

        // 없으면
        return false;
    }

    /// <summary>
    /// Marks every tenth stage from 0 up to _stage as watched; e.g. stage 25 gives 0, 10 and 20.
    /// </summary>
    public void DebugSetScenaroClear(int _stage)
    {
        DataManager.ins.completeScenarios1 = new List<int>();

        for (int i = 0; i <= _stage; i += 10)
        {
            DataManager.ins.completeScenarios1.Add(i);
        }
    }

    /// <summary>
    /// StageState.STAGE_CLEAR 상태일 때 호출.
    /// </summary>
    public void AddWatchedScenario(int _bossStage)
    {
        if(DataManager.ins.completeScenarios1.Contains(_bossStage) == false)
        {
            DataManager.ins.completeScenarios1.Add(_bossStage);
        }
    }

    /// <summary>
    /// Assumes the watched list is not empty and that its last entry is the latest one added.
    /// </summary>
    public int GetLastWatchedScenario()
    {
        return DataManager.ins.completeScenarios1[DataManager.ins.completeScenarios1.Count - 1];
    }

    public int GetScenarioWatchedCountForRanking()
    {
        // One is taken off for an entry counted as not a real scenario, like the stage 0 that
        // DebugSetScenaroClear adds; an empty list gives -1.
        return DataManager.ins.completeScenarios1.Count - 1;
    }

    public int GetScenarioRebirthCount()
    {
        return DataManager.ins.completeScenarios1.Count - 1;
    }

    // 입력되는건 현재 스테이지. (30) -> 50을 원함
    public int GetNextScenarioStage(int _stage)
    {
        int _lastStage = 0;
        bool _findIt = false;
        foreach (var item in DicRebirthScenario.dicData)
        {
            // _findIt 플래그는 다음에 오는 녀석의 것을 리턴하기 위함.
            if (_findIt == true || _stage > item.Value.kill_boss_stage)
            {
                _lastStage = item.Value.kill_boss_stage;
                if (_findIt == true)
                    break;
            }
            else
                _findIt = true;
        }

        // Returns 0 when no boss stage is at or above _stage; if only the last entry qualifies,
        // the entry before it is returned instead.
        return _lastStage;
    }

    public bool IsWatched(int _bossStage)
    {
        if (_bossStage == 0)
            return true; // 0일 리가 없다!...

        if (DataManager.ins.completeScenarios1.Contains(_bossStage))
            return true;

        return false;
    }

    #endregion
}
