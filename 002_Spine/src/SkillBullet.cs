/*
 * Abstract base for skill projectiles. Callers store the attack info, targets, owner and start
 * position through the setters, then call Play, which each subclass implements.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SkillBullet : MonoBehaviour
{
    protected HeroUnit mOnwer;
    protected List<Unit> mTargets;
    public InfoSkillAttack mInfoSkillAttack;

    public abstract void Play();

    public void SetSkillInfo(InfoSkillAttack _infoSkillAttack)
    {
        mInfoSkillAttack = _infoSkillAttack;
    }

    public void SetTarget(List<Unit> _targets)
    {
        mTargets = _targets;
    }

    public void SetOnwer(HeroUnit _onwer)
    {
        mOnwer = _onwer;
    }

    /// <summary>
    /// Sends whatever attack info SetSkillInfo stored to IxvedexSkill.SkillNow with ESkillShot.ALL.
    /// </summary>
    protected void ActiveSkill() {
        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }

    public void SetStartPosition(Vector3 _pos)
    {
        transform.position = _pos;
    }
}
