/*
 * Base for bullets that take their targets through ShootBullet. Callers store the attack info and
 * owner first, and subclasses call ActiveSkill to send that info to IxvedexSkill.SkillNow.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SkillBullet_Base : MonoBehaviour
{
    public InfoSkillAttack mInfoSkillAttack;

    public HeroUnit onwerHeroUnit { get; private set; }

    public abstract void ShootBullet(List<Unit> _firstTargets);

    public void SetSkillInfo(InfoSkillAttack _infoSkillAttack)
    {
        mInfoSkillAttack = _infoSkillAttack;
    }

    public void SetOnwerHeroUnit(HeroUnit _heroUnit)
    {
        onwerHeroUnit = _heroUnit;
    }

    public void ActiveSkill()
    {
        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }
}
