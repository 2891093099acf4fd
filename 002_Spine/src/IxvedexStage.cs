/*
 * Answers stage questions from boss and rebirth-scenario progress: whether a stage has a boss,
 * which stage the next rebirth scenario opens, and whether a stage is a loop stage past the
 * allowed boss stage. The loop checks depend on IsStageLockByScenario, which stays true until both
 * the last boss scenario and the last rebirth scenario are watched.
 */
using UnityEngine;

public class IxvedexStage
{
    public static bool IsBossStage(int _stage)
    {
        int bossId = BossManager.GetBossId(_stage);
        if (bossId == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static int GetCanStoryRebirthStage()
    {
        int lastPlayId = RebirthScenarioManager.ins.GetLastWatchedScenario();
        int nextStage = RebirthScenarioManager.ins.GetNextScenarioStage(lastPlayId);

        return nextStage;
    }

    public static bool IsStageLockByScenario()
    {
        // 참배식 시나리오를 플레이했는냐?
        // 스토리 리버스 시나리오를 플레이했느냐?

        var watchedBoss = BossManager.IsWatchedBossStageScenaerio(DicBoss.MAX_STAGE_INDEX);
        var watchedRebirth = RebirthScenarioManager.ins.IsWatched(DicRebirthScenario.MAX_INDEX);

        if (watchedBoss && watchedRebirth)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// 루프 스테이지 일때 몬스터의 스타만 필요하다.
    /// </summary>
    public static int LoopStageToEnemyStar(int _stage)
    {
        if (IsLoopStage(_stage))
        {
            var maxBossStage = BossManager.GetAllowedBossStageByRebirth();
            // Every 10 stages past the allowed boss stage add one star through integer division.
            // With an allowed stage of 100, stage 125 gives a gap of 25 and 2 stars, while stages
            // 101 to 109 give 0.
            var gap = _stage - maxBossStage;
            var star = gap / 10;
            return star;
        }

        return 0;
    }

    public static bool IsLoopStage(int _stage)
    {
        if (IsStageLockByScenario())
        {
            if (_stage > BossManager.GetAllowedBossStageByRebirth())
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public static int GetMaxStageByBoss()
    {
        // The result is capped by DicStage.MAX_STAGE, so an allowed stage above it still returns
        // MAX_STAGE.
        var allowedStage = BossManager.GetAllowedBossStageByRebirth();
        var maxStage = DicStage.MAX_STAGE;
        return Mathf.Min(maxStage, allowedStage);
    }

    public static int GetStageMax()
    {
        return DicStage.MAX_STAGE;
    }
}
