/*
 * Tracks one achievement's progress toward a stepped goal using the PFSM states. SetInfo must come
 * first, since every other member reads mInfo. In_Init then loads the saved value and step from
 * AchievementManager, computes the goal for that step, subscribes one game event chosen by id, and
 * enters ACHIEVEMENT_CHECKING. Each event handler updates mCurrentValue. While checking, it calls
 * In_Complete once IsComplete holds, which moves the item to ACHIEVEMENT_COMPLETE and reports its
 * id to AchievementManager. SetNext then raises the step, recomputes the goal and checks again.
 * CalRewardValue prices the reward, and OnDestroy removes the subscription.
 */
using UnityEngine;

public class AchievementItem : PFSM
{
    /// <summary>
    /// Achievement definition stored by SetInfo. Its id, startValue, value1 to value4, max and
    /// rewardCount decide which event is watched, the goal formula and the reward.
    /// </summary>
    public InfoAchievement mInfo;

    /// <summary>
    /// Progress measured against mCurrentGoal. Depending on id it is a running count, the highest
    /// value seen, or whatever the last event reported.
    /// </summary>
    public long mCurrentValue = 0;
    /// <summary>
    /// Step number, starting at 1 when nothing is saved. Each SetNext raises it by one, and the
    /// goal is recomputed from it.
    /// </summary>
    public long mCurrentStep = 0;
    /// <summary>
    /// Target that mCurrentValue must reach for the current step. It stays 0 until CalculateGoal
    /// runs.
    /// </summary>
    public long mCurrentGoal = 0;

    // --------------------------------------------------------------------------------------------
    #region # 기본정보

    /// <summary> 초기화 시점에 호출됨 </summary>
    public void SetInfo(InfoAchievement _info)
    {
        // Only stores the definition. LoadValue, AddEvent, the id property and every calculation
        // dereference mInfo, so this must run before In_Init.
        mInfo = _info;
    }

    // -…………………………………………………………………………………………………………………………
    #region # 외부 프로퍼티

    /// <summary> 현재 값 </summary>
    public long currentValue
    {
        get
        {
            return mCurrentValue;
        }
    }

    /// <summary> 현재 업적 달성 횟수 </summary>
    public long currentStep
    {
        get
        {
            return mCurrentStep;
        }
    }

    /// <summary> Info 아이템 ID로 접근 </summary>
    public int id
    {
        get { return mInfo.id; }
    }

    #endregion

    // -…………………………………………………………………………………………………………………………
    #region # 내부 함수

    /// <summary> 초기화 시점에 호출됨(* Info 정보는 제외) </summary>
    private void ResetValue()
    {
        // Clears progress but keeps mInfo, so LoadValue starts from known values.
        mCurrentValue = 0;
        mCurrentStep = 0;
        mCurrentGoal = 0;
    }

    /// <summary> 초기화시점에 호출됨 </summary>
    private void LoadValue()
    {
        // Saved progress for this id comes from AchievementManager. A saved step of -1 is treated
        // below as nothing saved yet.
        mCurrentValue = AchievementManager.ins.GetCurrentValue(mInfo.id);

        mCurrentStep = AchievementManager.ins.GetCurrentStep(mInfo.id);

        // 디폴트 값이라면...
        if (mCurrentStep == -1)
        {
            // Fresh progress starts at step 1 with the definition's startValue. For example,
            // startValue 0 gives value 0 against the step-1 goal.
            mCurrentStep = 1;

            mCurrentValue = mInfo.startValue;
        }
    }

    #endregion
    #endregion

    // --------------------------------------------------------------------------------------------
    #region # 상태 관리

    /// <summary> 업젹아이템의 상태를 초기화함 </summary>
    public void In_Init()
    {
        // Acts only from NONE, so repeat calls do nothing. INIT is set first because AddEvent
        // subscribes only in INIT and In_CheckAchievement acts from INIT. The goal is computed
        // after LoadValue because it depends on the loaded step. The final check moves the item
        // into ACHIEVEMENT_CHECKING, the state every handler needs before it tests completion.
        switch (currentState)
        {
            case EState.NONE:
                {
                    ChangeState(EState.INIT);

                    ResetValue();
                    LoadValue();
                    CalculateGoal();

                    AddEvent();

                    In_CheckAchievement();
                }
                break;
        }
    }

    /// <summary> * 업적 달성 체크 * </summary>
    private void In_CheckAchievement()
    {
        // Moves to ACHIEVEMENT_CHECKING and completes at once if the current value already meets
        // the goal. COMPLETE is accepted so that SetNext can re-check with progress carried over.
        // In any other state this is a no-op.
        switch (currentState)
        {
            case EState.INIT:
            case EState.ACHIEVEMENT_COMPLETE: // 조건에서는 의도적으로 누적으로 체크하는 경우가 있다.
                {
                    // 계산중..
                    ChangeState(EState.ACHIEVEMENT_CHECKING);

                    if (IsComplete())
                    {
                        In_Complete();
                    }
                }
                break;
        }
    }

    /// <summary> 업적 달성되엇음 </summary>
    private void In_Complete()
    {
        // Acts only from ACHIEVEMENT_CHECKING. Once complete, later events neither complete the
        // item again nor re-notify AchievementManager until SetNext re-arms the check.
        switch (currentState)
        {
            case EState.ACHIEVEMENT_CHECKING:
                {
                    ChangeState(EState.ACHIEVEMENT_COMPLETE);

                    AchievementManager.ins.ActionCompleteSomeAchievement(mInfo.id);
                }
                break;
        }
    }

    /// <summary> 탐색 이벤트에 이벤트를 걸어준다 </summary>
    private void AddEvent()
    {
        // Subscribes exactly one handler, chosen by id, and only in INIT. Ids 5 and 7 subscribe to
        // nothing, ids 8 to 28 share OnCheckEvent_08, and ids outside 1 to 32 get no handler.
        switch (currentState)
        {
            case EState.INIT:
                {
                    switch (mInfo.id)
                    {
                        case 1:
                            GameEvent.ins.onChangedStage += OnCheckEvent_01;
                            break;
                        case 2:
                            GameEvent.ins.onRebirthStart += OnCheckEvent_02;
                            break;
                        case 3:
                            IxvedexHero.ins.onNewHero += OnCheckEvent_03;
                            break;
                        case 4:
                            IxvedexHero.ins.onSomeHeroLevelUp += OnCheckEvent_04;
                            break;
                        case 5:
                            break;
                        case 6:
                            GameEvent.ins.onRebirthStart += OnCheckEvent_06;
                            break;
                        case 7:
                            break;
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                        case 28:


                            // All of ids 8 to 28 attach this same handler. OnCheckEvent_08 tells
                            // them apart by comparing the event argument with each item's own
                            // value2.
                            GameEvent.ins.onDeadHero += OnCheckEvent_08;
                            break;
                        case 29:
                            GameEvent.ins.onPlayerUseSkill += OnCheckEvent_29;

                            break;
                        case 30:
                            GameEvent.ins.onChangedHeroStarUp += OnCheckEvent_30;

                            break;
                        case 31:
                            GameEvent.ins.onStarSingleBattle += OnCheckEvent_31;

                            break;
                        case 32:
                            GameEvent.ins.onSingleBattleWin += OnCheckEvent_32;
                            break;
                    }
                }
                break;
        }
    }

    private void RevEvent()
    {
        // Mirrors AddEvent by id without checking state. Removing a handler that was never added
        // leaves a C# event unchanged, and the null checks skip singletons that are already null.
        switch (mInfo.id)
        {
            case 1:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onChangedStage -= OnCheckEvent_01;
                }
                break;
            case 2:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onRebirthStart -= OnCheckEvent_02;
                }
                break;
            case 3:
                if (IxvedexHero.ins != null)
                {
                    IxvedexHero.ins.onNewHero -= OnCheckEvent_03;
                }
                break;
            case 4:
                if (IxvedexHero.ins != null)
                {
                    IxvedexHero.ins.onSomeHeroLevelUp -= OnCheckEvent_04;
                }
                break;
            case 5:
                break;
            case 6:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onRebirthStart -= OnCheckEvent_06;
                }
                break;
            case 7:
                break;
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:

                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onDeadHero -= OnCheckEvent_08;
                }
                break;
            case 29:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onPlayerUseSkill -= OnCheckEvent_29;
                }
                break;
            case 30:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onChangedHeroStarUp -= OnCheckEvent_30;
                }
                break;
            case 31:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onStarSingleBattle -= OnCheckEvent_31;
                }
                break;
            case 32:
                if (GameEvent.ins != null)
                {
                    GameEvent.ins.onSingleBattleWin -= OnCheckEvent_32;
                }
                break;
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes so the singleton events stop calling into this item.
        RevEvent();
    }

    #endregion
    // --------------------------------------------------------------------------------------------
    #region # 이벤트에 실제 반응

    /// <summary> 스테이지 이벤트 = > 이벤트 발생시 호출됨 </summary>
    private void OnCheckEvent_01(int _currentStage)
    {
        // Keeps the highest stage seen, so reaching a lower stage never lowers progress. The value
        // is updated in every state; only the completion test waits for ACHIEVEMENT_CHECKING.
        if (_currentStage > mCurrentValue)
        {
            mCurrentValue = _currentStage;
        }

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_02(int _rebirthStage)
    {
        // Overwrites instead of keeping a maximum, so progress follows whatever the event reports,
        // even a smaller number.
        mCurrentValue = _rebirthStage;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_03(int _newHeroId)
    {
        // Ignores the hero id and recounts opened heroes from DataManager, so a repeated event
        // cannot inflate the count.
        mCurrentValue = DataManager.ins.OpenedHeroCount();

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_04(int _bestLevel)
    {
        // Keeps the highest level reported so far, using the same maximum rule as the stage
        // handler.
        if (_bestLevel > mCurrentValue)
        {
            mCurrentValue = _bestLevel;
        }

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_06(int _rebirthStage)
    {
        // Ignores the event argument and reads DataManager.rebirthCount. It shares onRebirthStart
        // with id 2 but tracks a count instead of the reported stage.
        mCurrentValue = DataManager.ins.rebirthCount;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_08(int _deadHero)
    {
        // Counts only events whose argument equals value2. For example, with value2 = 5, only
        // events reporting 5 add one.
        if (_deadHero == mInfo.value2)
        {
            mCurrentValue++;
        }

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }
    private void OnCheckEvent_29()
    {
        // Each event adds one. The handlers for ids 30 to 32 do the same and ignore their
        // arguments.
        mCurrentValue++;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_30(int _heroId, int _starCount)
    {
        mCurrentValue++;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_31(int _heroIdA, int _heroIdB)
    {
        mCurrentValue++;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    private void OnCheckEvent_32()
    {
        mCurrentValue++;

        if (currentState == EState.ACHIEVEMENT_CHECKING)
        {
            if (IsComplete())
            {
                In_Complete();
            }
        }
    }

    #endregion

    // --------------------------------------------------------------------------------------------
    #region # 계산로직

    /// <summary> 계산로직 : 외부에서 호출하지 말 것 </summary>
    private void CalculateGoal()
    {
        // Chooses the goal formula by id. Ids 5 and 7 and any unlisted id leave mCurrentGoal as it
        // was.
        switch (mInfo.id)
        {
            case 1:
                CalculateGoal_01();
                break;
            case 2:
                CalculateGoal_02();
                break;
            case 3:
                CalculateGoal_03();
                break;
            case 4:
                CalculateGoal_04();
                break;
            case 5:
                break;
            case 6:
                CalculateGoal_06();
                break;
            case 7:
                break;
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
                CalculateGoal_08();
                break;
            case 29:
                CalculateGoal_29();
                break;
            case 30:
                CalculateGoal_30();
                break;
            case 31:
                CalculateGoal_31();
                break;
            case 32:
                CalculateGoal_32();
                break;
        }
    }

    /// <summary> 스테이지 도달 </summary>
    private void CalculateGoal_01()
    {
        // Linear goal of step times value1. For example, value1 = 10 gives 10, 20 and 30 for steps
        // 1 to 3. Ids 2, 3, 6 and 8 to 32 use the same formula.
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    /// <summary> 환생 횟수 </summary>
    private void CalculateGoal_02()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    /// <summary> 영웅의 종류 </summary>
    private void CalculateGoal_03()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    /// <summary> 영웅 강화(레벨업) </summary>
    private void CalculateGoal_04()
    {
        //기본 필요한 영웅 강화 오픈수는 10 그 다음부터 10 + (10 x N) 입니다.

        mCurrentGoal = 10;

        // Adds 10 × (i + 1) for i from 1 to step − 1. Step 1 gives 10, step 2 gives 10 + 20 = 30,
        // step 3 gives 30 + 30 = 60, and step 4 gives 60 + 40 = 100.
        for (int i = 1; i < mCurrentStep; i++)
        {
            int next = (i + 1);

            mCurrentGoal += (10 * next);
        }
    }

    private void CalculateGoal_06()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    private void CalculateGoal_08()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    private void CalculateGoal_29()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    private void CalculateGoal_30()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    private void CalculateGoal_31()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    private void CalculateGoal_32()
    {
        mCurrentGoal = mCurrentStep * mInfo.value1;
    }

    /// <summary> 최대 달성되었는지 체크 </summary>
    public bool IsMax()
    {
        // 한계치가 있는 경우만 판정한다.
        if (IsMaxAbleItem())
        {
            // The comparison is strict, so the step whose goal equals max still counts. With
            // value1 = 10 and max = 100, step 10 (goal 100) can complete, but step 11 (goal 110)
            // is past the limit.
            return mCurrentGoal > mInfo.max;
        }

        return false;
    }

    /// <summary> 맥스치가 설정되어 있는 업적아이템인가? </summary>
    private bool IsMaxAbleItem()
    {
        // 한계값이 0 이상이라면 한계가 존재함.
        return mInfo.max > 0;
    }

    /// <summary> 목표치에 도달했는지 체크 : 무한, 유한 상관없이 사용 가능함 </summary>
    public bool IsComplete()
    {
        // 혹시 모르니까...
        if (IsMaxAbleItem())
        {
            // 유한 업적이라면...
            // 만약 한계에 도달해있다면 굳이 판정을 진행하지 않는다.
            if (IsMax())
            {
                // A goal past the limit never completes, which stops the item from advancing any
                // further.
                return false;
            }
        }

        // The comparison is inclusive: a value of 30 against a goal of 30 completes.
        if (mCurrentValue >= mCurrentGoal)
        {
            return true;
        }

        return false;
    }

    #endregion
    // --------------------------------------------------------------------------------------------
    #region # 보상, 다음단계 세팅

    /// <summary> 이 업적을 통해 지급할 보상 수치를 계산한다. </summary>
    public int CalRewardValue()
    {
        int resultRewardValue = 0;

        // Id 2 uses the goal-dependent reward and every other listed id returns rewardCount. Ids
        // 5, 7 and ids outside 1 to 32 give 0 before the bonus.
        switch (mInfo.id)
        {
            case 1:
            case 3:
            case 4:
            case 6:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
                resultRewardValue = CalRewardValue_01();
                break;
            case 2:
                resultRewardValue = CalRewardValue_02();
                break;
            default:
                resultRewardValue = 0;
                break;
        }


        if (RelicManager.ins.achivementRewardUp > 0)
        {
            // Adds achivementRewardUp percent of the base in integer arithmetic. A base of 50 with
            // 20 gives 50 + 1000 / 100 = 60. A base of 7 with 15 gives 7 + 105 / 100 = 8, with the
            // fraction dropped.
            resultRewardValue += resultRewardValue * RelicManager.ins.achivementRewardUp / 100;
        }

        return resultRewardValue;
    }

    private int CalRewardValue_01()
    {
        return mInfo.rewardCount;
    }

    private int CalRewardValue_02()
    {
        // A goal that is a multiple of value3 pays value4; any other goal pays value2. For
        // example, with value1 = 1 and value3 = 5, steps 5, 10 and 15 pay value4.
        if (mCurrentGoal % mInfo.value3 == 0)
        {
            return mInfo.value4;
        }

        return mInfo.value2;
    }

    /// <summary> 다음 업적단계로 설정함. : Complete</summary>
    public void SetNext()
    {
        // Only a completed item advances; in any other state the call returns without change.
        // mCurrentValue is kept, so the re-check that follows can complete the next step at once
        // if the value already reaches the new goal.
        if (currentState == EState.ACHIEVEMENT_COMPLETE)
        {
            // Ids 5 and 7 have no next-step setup, so their step and goal stay as they are before
            // the re-check.
            switch (mInfo.id)
            {
                case 1:
                    SetValueForNextStep_01();
                    break;
                case 2:
                    SetValueForNextStep_02();
                    break;
                case 3:
                    SetValueForNextStep_03();
                    break;
                case 4:
                    SetValueForNextStep_04();
                    break;
                case 5:
                    break;
                case 6:
                    SetValueForNextStep_06();
                    break;
                case 7:
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                    SetValueForNextStep_08();
                    break;
                case 29:
                    SetValueForNextStep_29();
                    break;
                case 30:
                    SetValueForNextStep_30();
                    break;
                case 31:
                    SetValueForNextStep_31();
                    break;
                case 32:
                    SetValueForNextStep_32();
                    break;
            }

            In_CheckAchievement();
        }
        else
        {
            return;
        }
    }

    private void SetValueForNextStep_01()
    {
        mCurrentGoal = 0;

        // The goal reset is overwritten by the recompute that follows. mCurrentValue is never
        // reset, so progress accumulates across steps, and every SetValueForNextStep method
        // follows this same pattern.
        mCurrentStep++;

        CalculateGoal_01();
    }

    private void SetValueForNextStep_02()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_02();
    }

    private void SetValueForNextStep_03()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_03();
    }

    private void SetValueForNextStep_04()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_04();
    }

    private void SetValueForNextStep_06()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_06();
    }

    private void SetValueForNextStep_08()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_08();
    }

    private void SetValueForNextStep_29()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_29();
    }

    private void SetValueForNextStep_30()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_30();
    }

    private void SetValueForNextStep_31()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_31();
    }

    private void SetValueForNextStep_32()
    {
        mCurrentGoal = 0;

        mCurrentStep++;

        CalculateGoal_32();
    }

    #endregion
}
