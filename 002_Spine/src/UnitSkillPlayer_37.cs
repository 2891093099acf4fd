/*
 * Spawns a SkillBullet_Base directly at the targets' ring point, not at the caster, gives it this
 * unit as owner and the skill info, then shoots it at the first targets. This happens on
 * OnSkillNow and OnSkillEnd when a target exists. CoAction locks animation for the skill
 * animation's length, then unlocks, sets mSafeEnd and switches to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_37 : UnitSkillPlayer
{
    bool mSafeEnd;

    public SkillBullet_Base resSkillBullet;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        // Unlocks before shooting on the skill-end path.
        unit.lockAnimation = false;
        ShootNow();
    }

    void PlayAtkParticle()
    {
    }

    public override void Play()
    {
        base.Play();
        StartCoroutine(CoAction());
    }

    public override void Stop()
    {
        base.Stop();
        StopAllCoroutines();
        if (mSafeEnd == false)
        {
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;

        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;

        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            // 투사체...
            SkillBullet_Base _bullet = PUtil.CreateObject<SkillBullet_Base>(resSkillBullet.gameObject, Unit.AveragePositionForTargetRing(GetFirstTargets()));
            _bullet.SetOnwerHeroUnit(unit);
            _bullet.SetSkillInfo(GetInfoSkillAttack());
            _bullet.ShootBullet(GetFirstTargets());
        }
    }
}
