/*
 * Bundles what one skill attack needs: the owning hero, skill objects and skill sets keyed by
 * ESkill, and the chosen targets grouped under integer keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스킬 공격에 관한 정보 종합꾸러미
/// </summary>
public class InfoSkillAttack
{
    public HeroUnit onwer;
    public Dictionary<ESkill, GameObject> dicSkill = new Dictionary<ESkill, GameObject>();
    public Dictionary<ESkill, InfoSkillSet> dicSkillSet = new Dictionary<ESkill, InfoSkillSet>();

    public int selectedHerosCount;
    /// <summary>
    /// True only when selectedHerosCount is positive, so a count of zero or below reads as no
    /// target.
    /// </summary>
    public bool hasTarget
    {
        get
        {
            if (selectedHerosCount > 0)
                return true;
            return false;
        }
    }

    public Dictionary<int, List<Unit>> selectedHeros = new Dictionary<int, List<Unit>>();
}
