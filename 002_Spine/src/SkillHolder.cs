/*
 * Keeps the skills attached to one hero, grouped by ESkill, and announces each attach and detach
 * through that hero's actionNotice. Init has to set the hero before Add or Rev is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillHolder : MonoBehaviour
{
    public HeroUnit mHeroUnit;

    public Dictionary<ESkill, List<Skill>> allSkills = new Dictionary<ESkill, List<Skill>>();

    public void Init(HeroUnit _heroUnit)
    {
        mHeroUnit = _heroUnit;
    }

    public bool HasSkill(ESkill _skillId)
    {
        // Rev leaves an emptied list under its key, so the count check is what makes HasSkill
        // false after the last removal.
        if (allSkills.ContainsKey(_skillId))
        {
            if (allSkills[_skillId].Count > 0)
                return true;
            return false;
        }
        return false;
    }

    public List<Skill> GetSkills(ESkill _skill)
    {
        // Unlike HasSkill, this indexes directly, so an ESkill that was never added throws
        // KeyNotFoundException.
        return allSkills[_skill];
    }

    public void Add(ESkill _skillId, Skill _skill)
    {
        if (!allSkills.ContainsKey(_skillId))
        {
            allSkills.Add(_skillId, new List<Skill>());
        }

        allSkills[_skillId].Add(_skill);
        mHeroUnit.actionNotice.Notify(EAction.HERO_SKILL_ATTACHED, _skill);
    }

    public void Rev(ESkill _skillId, Skill _skill)
    {
        allSkills[_skillId].Remove(_skill);
        mHeroUnit.actionNotice.Notify(EAction.HERO_SKILL_DETACHED, _skill);
    }
}
