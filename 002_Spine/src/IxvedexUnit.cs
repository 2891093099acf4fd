/*
 * Static helpers that pick skill targets for a caster. Get_Unit_Manager maps a targeting type to
 * the caster's own side or the opposite one, then fetches candidates from
 * UnitManager.Get_HeroUnits within a search length. Ranked types reduce those candidates to one
 * anchor unit by HP, x position or distance. Multi-target calls with a non-zero range then widen
 * around that anchor through UnitManager.GetUnitByRange. The all and distance-based types simply
 * take the first units returned, and most paths end in GrabUnitByCount to cap the result. The same
 * x ordering also finds the first hero on each side for GetFirstHeroInPlayer and
 * GetFirstHeroInEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class IxvedexUnit
{
    // 현재 유닛 기준으로, 유닛의 배틀사이드를 가져옴 (적, 내편)
    public static EUnitSide GetInverseUnitSide(EUnitSide _side)
    {
        // Only Player and Enemy have an opposite; any other side maps to EUnitSide.Null.
        if (_side == EUnitSide.Player)
        {
            return EUnitSide.Enemy;
        }

        if (_side == EUnitSide.Enemy)
        {
            return EUnitSide.Player;
        }

        return EUnitSide.Null;
    }

    // 실제 데이터 반환.
    // 캐스터 유닛 입장에서, 범위, 타겟팅 종류로 타겟인지 체크
    public static List<Unit> Get_Unit_Manager(Unit _casterUnit, float _atkRange, float _targetLength, int _targetCount, ETargetting _targetType)
    {
        // Ally types search the caster's own side and enemy types the opposite side. Unlisted
        // targeting types reach the final return and yield null rather than an empty list, so
        // callers must handle both.
        switch (_targetType)
        {
            case ETargetting.HP_LOWEST_ALLY:
            case ETargetting.NEAR_ALLY:
            case ETargetting.LAST_ALLY:
            case ETargetting.FIRST_ALLY:
            case ETargetting.HP_MOST_ALLY:
            {
                return Get_Unit_Normal(_casterUnit.tn, _casterUnit.unitSide, _atkRange, _targetLength, _targetCount, _targetType);
            }
            case ETargetting.HP_LOWEST_ENEMY:
            case ETargetting.NEAR_ENEMY:
            case ETargetting.LAST_ENEMY:
            case ETargetting.FIRST_ENEMY:
            case ETargetting.HP_MOST_ENEMY:
            {
                var targetUnitSide = GetInverseUnitSide(_casterUnit.unitSide);
                return Get_Unit_Normal(_casterUnit.tn, targetUnitSide, _atkRange, _targetLength, _targetCount, _targetType);
            }
            case ETargetting.ALL_ALLY:
            {
                return Get_Units_All(_casterUnit.tn, _casterUnit.unitSide, _atkRange, _targetLength, _targetCount);
            }
            case ETargetting.ALL_ENEMY:
            {
                var targetUnitSide = GetInverseUnitSide(_casterUnit.unitSide);
                return Get_Units_All(_casterUnit.tn, targetUnitSide, _atkRange, _targetLength, _targetCount);
            }
            case ETargetting.SELF:
            {
                // Returns the caster alone; range, length and count are not used.
                return Get_Self(_casterUnit);
            }
            case ETargetting.DIST_BASED_ENEMY:
            {
                var targetUnitSide = GetInverseUnitSide(_casterUnit.unitSide);
                // DIST_BASED_ENEMY takes no attack range. It returns the first _targetCount units
                // in the order Get_HeroUnits gives them.
                return Get_Units_DistBased(_casterUnit.tn, targetUnitSide, _targetLength, _targetCount);
            }
        }

        return null;
    }

    // 캐스터 입장에서, 지정 범위 안에 잇는 유닛 목록을 가져옴(캐스터는 제외)
    private static List<Unit> Get_Unit_Normal(Transform _casterTn, EUnitSide _unitSide, float _atkRange, float _targetLength, int _targetCount, ETargetting _targetType)
    {
        // Candidates are whatever Get_HeroUnits returns for this side and search length. Every
        // ordering helper below is called with a count of 1, so after the switch the list holds at
        // most one unit, the anchor.
        List<Unit> list = UnitManager.ins.Get_HeroUnits(_casterTn, _unitSide, _targetLength);

        switch (_targetType)
        {
            case ETargetting.HP_LOWEST_ALLY:
            case ETargetting.HP_LOWEST_ENEMY:
                list = Find_Unit_ByHP(list, 1, false);
                break;
            case ETargetting.NEAR_ALLY:
            case ETargetting.NEAR_ENEMY:
                list = Find_Near_Unit(list, _casterTn);
                break;
            case ETargetting.LAST_ALLY:
            case ETargetting.LAST_ENEMY:
                // With Right, the smallest x comes first, so LAST picks the leftmost player unit.
                // Enemies use Left and get the rightmost unit.
                if (_unitSide == EUnitSide.Player)
                    list = Find_Last_Unit(list, EDirection.Right, 1);
                else
                    list = Find_Last_Unit(list, EDirection.Left, 1);
                break;
            case ETargetting.FIRST_ALLY:
            case ETargetting.FIRST_ENEMY:
                // With Left, the largest x comes first, so FIRST picks the rightmost targetable
                // player unit. Enemies use Right and get the leftmost.
                if (_unitSide == EUnitSide.Player)
                    list = Find_First_Unit(list, EDirection.Left, 1);
                else // 적군은 반대로 검색한다.
                    list = Find_First_Unit(list, EDirection.Right, 1);
                break;
            case ETargetting.HP_MOST_ALLY:
            case ETargetting.HP_MOST_ENEMY:
                list = Find_Unit_ByHP(list, 1, true);
                break;
        }

        // 타겟수가 1이거나, 공격 범위가 0인경우에는 같은 위치의 유닛은 반환할 필요가 없음
        if (_targetCount == 1 || _atkRange == 0)
        {
            // Single-target or zero-range calls return the anchor as is, which may be an empty
            // list.
            return list;
        }

        // 리스트가 0 이상 이라면, 해당 리스트[0] 과 같은 좌표에 있는 유닛도 탐색.
        if (list.Count > 0)
        {
            // Widens to the units GetUnitByRange gives around the anchor within _atkRange, then
            // trims them. For example, HP_LOWEST_ENEMY with count 3 and range 2 finds the
            // lowest-HP enemy, then keeps up to three units in range of it.
            list = UnitManager.ins.GetUnitByRange(list[0], _atkRange);
            list = GrabUnitByCount(list, _targetCount);
            return list;
        }

        return list;
    }

    /// <summary>
    /// 고른 유닛 인원에 정렬된 유닛리스트 반환
    /// </summary>
    public static List<Unit> Get_Units_All(Transform _tn, EUnitSide _unitSide, float _atkRange, float _targetLength, int _targetCount)
    {
        // No ordering is applied. The result is the first _targetCount units in the order
        // Get_HeroUnits returns them. _atkRange is not used.
        List<Unit> units = UnitManager.ins.Get_HeroUnits(_tn, _unitSide, _targetLength);

        var results = GrabUnitByCount(units, _targetCount);

        return results;
    }

    /// <summary>
    /// 캐스터 입장에서, 지정 범위 안에 있는 유닛중 거리비례
    /// </summary>
    public static List<Unit> Get_Units_DistBased(Transform _casterTn, EUnitSide _unitSide, float _targetLength, int _targetCount)
    {
        List<Unit> list = UnitManager.ins.Get_HeroUnits(_casterTn, _unitSide, _targetLength);

        var results = GrabUnitByCount(list, _targetCount);

        return results;
    }

    /// <summary>
    /// 하나를 반환함
    /// </summary>
    public static List<Unit> Get_Self(Unit _self)
    {
        return new List<Unit>() { _self };
    }

    /// <summary>
    /// Insertion sort by x position. With Right, each unit goes before the first result with a
    /// larger x, giving ascending x; with Left, the order is descending. Equal x keeps input order.
    /// Units that cannot be targeted are not skipped here.
    /// </summary>
    private static List<Unit> Find_Last_Unit(List<Unit> _list, EDirection _dir, int _targetCount)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                float posX_target = _list[i].tn.position.x;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    float posX_result = results[idx1].tn.position.x;

                    if (_dir == EDirection.Right)
                    {
                        if (posX_target < posX_result)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        if (posX_target > posX_result)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Same insertion sort, but Left gives descending x and Right ascending. Units with
    /// isLive_canTarget false are skipped. GetFirstHeroInPlayer and GetFirstHeroInEnemy also call
    /// it.
    /// </summary>
    public static List<Unit> Find_First_Unit(List<Unit> _list, EDirection _dir, int _targetCount)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }
            if (_list[i].isLive_canTarget == false)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                float posX_target = _list[i].tn.position.x;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    float posX_result = results[idx1].tn.position.x;

                    if (_dir == EDirection.Left)
                    {
                        if (posX_target > posX_result)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        if (posX_target < posX_result)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Orders by unitInfo.finalAtk, highest first when _mostATK is true and lowest first otherwise,
    /// then keeps _targetCount. Every non-null entry is cast to HeroUnit, so any other Unit type
    /// throws InvalidCastException.
    /// </summary>
    private static List<Unit> Find_Unit_By_ATK(List<Unit> _list, int _targetCount, bool _mostATK)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                HeroUnit heroUnit1 = (HeroUnit)_list[i];
                BigInt value1 = heroUnit1.unitInfo.finalAtk;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    HeroUnit heroUnit2 = (HeroUnit)results[idx1];
                    BigInt value2 = heroUnit2.unitInfo.finalAtk;

                    if (_mostATK)
                    {
                        // 1번째 유닛이 2번째 유닛보다 크다면...
                        if (value1 > value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        // 1번째 유닛이 2번째 유닛보다 낮다면...
                        if (value1 < value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Same insertion ordering and HeroUnit cast as the attack helper, keyed on finalDef.
    /// </summary>
    private static List<Unit> Find_Unit_By_DEF(List<Unit> _list, int _targetCount, bool _mostDef)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                HeroUnit heroUnit1 = (HeroUnit)_list[i];
                BigInt value1 = heroUnit1.unitInfo.finalDef;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    HeroUnit heroUnit2 = (HeroUnit)results[idx1];
                    BigInt value2 = heroUnit2.unitInfo.finalDef;

                    if (_mostDef)
                    {
                        // 1번째 유닛이 2번째 유닛보다 크다면...
                        if (value1 > value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        // 1번째 유닛이 2번째 유닛보다 낮다면...
                        if (value1 < value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Same insertion ordering and HeroUnit cast, keyed on finalMatk.
    /// </summary>
    private static List<Unit> Find_Unit_ByMATK(List<Unit> _list, int _targetCount, bool _mostMATK)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                HeroUnit heroUnit1 = (HeroUnit)_list[i];
                BigInt value1 = heroUnit1.unitInfo.finalMatk;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    HeroUnit heroUnit2 = (HeroUnit)results[idx1];
                    BigInt value2 = heroUnit2.unitInfo.finalMatk;

                    if (_mostMATK)
                    {
                        // 1번째 유닛이 2번째 유닛보다 크다면...
                        if (value1 > value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        // 1번째 유닛이 2번째 유닛보다 낮다면...
                        if (value1 < value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Same insertion ordering and HeroUnit cast, keyed on finalMdef.
    /// </summary>
    private static List<Unit> Find_Unit_ByMdef(List<Unit> _list, int _targetCount, bool _mostMDEF)
    {
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                int insertIndex = -1;

                HeroUnit heroUnit1 = (HeroUnit)_list[i];
                BigInt value1 = heroUnit1.unitInfo.finalMdef;

                for (int idx1 = 0; idx1 < results.Count; idx1++)
                {
                    HeroUnit heroUnit2 = (HeroUnit)results[idx1];
                    BigInt value2 = heroUnit2.unitInfo.finalMdef;

                    if (_mostMDEF)
                    {
                        // 1번째 유닛이 2번째 유닛보다 크다면...
                        if (value1 > value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                    else
                    {
                        // 1번째 유닛이 2번째 유닛보다 낮다면...
                        if (value1 < value2)
                        {
                            insertIndex = idx1;
                            break;
                        }
                    }
                }

                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    // HP 기준으로 가장 적은 유닛을 우선으로 찾음
    private static List<Unit> Find_Unit_ByHP(List<Unit> _list, int _targetCount, bool _mostHP)
    {
        // Keyed on unitHP.finalHpPersent, with _mostHP choosing descending or ascending order.
        // Ascending, percents 40, 10, 70 become [40], then [10, 40], then [10, 40, 70], so
        // HP_LOWEST takes the 10.
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (results.Count == 0)
            {
                results.Add(_list[i]);
            }
            else
            {
                // 결과값 리스트에 저장하려는 인덱스 값.
                // -1이라면 가장 마지막 인덱스로 넣으면 되고, 
                // 0 이상의 값이라면 해당 인덱스에 저장하면 됨.
                int insertIndex = -1;

                // 체력을 기준으로 판정해보자
                float value1 = 0f;

                if (_mostHP)
                {
                    // 가장 높은 HP
                    value1 = _list[i].unitHP.finalHpPersent;
                }
                else
                {
                    // 가장 낮은 HP
                    value1 = _list[i].unitHP.finalHpPersent;
                }

                for (int x1 = 0; x1 < results.Count; x1++)
                {
                    // 현재 판정하고 있는 결과값의 hp
                    float value2 = results[x1].unitHP.finalHpPersent;

                    if (_mostHP)
                    {
                        // 1번째 유닛이 2번째 유닛보다 크다면...
                        if (value1 > value2)
                        {
                            insertIndex = x1;
                            break;
                        }
                    }
                    else
                    {
                        // 1번째 유닛이 2번째 유닛보다 낮다면... (가장 낮은 HP를 찾기 때문에 부등호가 다름)
                        if (value1 < value2)
                        {
                            insertIndex = x1;
                            break;
                        }
                    }
                }

                // Ties never pass the strict comparisons, so a unit equal to existing ones goes
                // after them and input order decides between equals.
                if (insertIndex != -1)
                {
                    results.Insert(insertIndex, _list[i]);
                }
                else
                {
                    results.Add(_list[i]);
                }
            }
        }

        return GrabUnitByCount(results, _targetCount);
    }

    /// <summary>
    /// Returns the same list instance when it is empty or _targetCount covers it; otherwise returns
    /// a new list of its first _targetCount entries. A count of 0 gives an empty list. A negative
    /// count with a non-empty list makes GetRange throw ArgumentOutOfRangeException.
    /// </summary>
    private static List<Unit> GrabUnitByCount(List<Unit> _list, int _targetCount)
    {
        if (_list.Count == 0)
        {
            return _list;
        }
        if (_targetCount >= _list.Count)
        {
            return _list;
        }

        return _list.GetRange(0, _targetCount);
    }

    /// <summary>
    /// Linear scan for the smallest Unit.CalDist from _by; the strict comparison keeps the earlier
    /// unit on a tie. Returns one unit, or an empty list when the input is empty or all null.
    /// </summary>
    private static List<Unit> Find_Near_Unit(List<Unit> _list, Transform _by)
    {
        float dist = 0f;
        Unit nearUnit = null;

        List<Unit> results = new List<Unit>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                continue;
            }

            if (nearUnit == null)
            {
                nearUnit = _list[i];
                dist = Unit.CalDist(_by, _list[i].tn);
            }
            else
            {
                float distExchange = Unit.CalDist(_by, _list[i].tn);

                if (distExchange < dist)
                {
                    nearUnit = _list[i];
                    dist = distExchange;
                }
            }
        }

        if (nearUnit != null)
            results.Add(nearUnit);

        return results;
    }

    // 현재 배치되어 있는 플레이어들 중 제일 첫번째 영웅을 찾음
    public static Unit GetFirstHeroInPlayer()
    {
        // Considers every player unit on the field, with no search length, ordered with Left. The
        // result is the targetable player unit with the largest x, or null when none is
        // targetable.
        List<Unit> units = UnitManager.ins.GetUnitsOnField(EUnitSide.Player);

        List<Unit> results_0 = Find_First_Unit(units, EDirection.Left, 1);

        if (results_0.Count > 0)
        {
            return results_0[0];
        }

        return null;
    }

    // 현재 배치되어 있는 적들 중 제일 첫번째 영웅을 찾음
    public static Unit GetFirstHeroInEnemy()
    {
        // Mirror for enemies: Right ordering returns the targetable enemy with the smallest x, or
        // null.
        List<Unit> units = UnitManager.ins.GetUnitsOnField(EUnitSide.Enemy);

        List<Unit> results_0 = Find_First_Unit(units, EDirection.Right, 1);

        if (results_0.Count > 0)
        {
            return results_0[0];
        }

        return null;
    }
}
