/*
 * Launches a SkillBullet_30 from the unit's main hand at the targets, from both OnSkillNow and
 * OnSkillEnd when a target exists. CoAction locks animation for the skill animation's length, then
 * unlocks, sets mSafeEnd and switches to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_30 : UnitSkillPlayer
{
    bool mSafeEnd;

    [Header("스킬 투사체")]
    public GameObject resSkillBullet;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        AtkNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        AtkNow();
        unit.lockAnimation = false;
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

    void AtkNow()
    {
        if (hasTarget)
        {
            ShootBullet();
        }
    }

    void ShootBullet()
    {
        // The resSkillBullet prefab must carry a SkillBullet_30; otherwise GetComponent returns
        // null and the setup calls below fail.
        GameObject _bullet = Instantiate(resSkillBullet);
        SkillBullet_30 _effect = _bullet.GetComponent<SkillBullet_30>();
        _effect.SetOnwer(unit);
        _effect.SetSkillInfo(GetInfoSkillAttack());
        // The bullet gets two aim points from the same first targets: their average center to fly
        // toward, and their ring point as the bottom target.
        _effect.SetFlyTarget(Unit.AveragePositionCenter(GetFirstTargets()));
        _effect.SetTargetBottom(Unit.AveragePositionForTargetRing(GetFirstTargets()));
        _effect.SetStartPosition(unit.boneMainHand.position);
        _effect.Play();
    }
}
