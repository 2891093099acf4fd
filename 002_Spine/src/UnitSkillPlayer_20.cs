/*
 * Fires a projectile skill. Play starts CoAction, which locks animation for the skill animation's
 * measured length, then unlocks and switches the state machine to HERO_THINK. OnSkillNow and
 * OnSkillEnd each call ShootNow. With a target, ShootNow spawns a SkillBullet_20 at the unit's
 * main-hand bone and launches it at the first targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_20 : UnitSkillPlayer
{
    public SkillBullet_20 resSkillBullet_20;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        ShootNow();
        // Unlocks here too, since Stop's StopAllCoroutines can end CoAction before its own unlock
        // runs.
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
        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            // 투사체...
            SkillBullet_20 _bullet = PUtil.CreateObject<SkillBullet_20>(resSkillBullet_20.gameObject, unit.boneMainHand.position);
            // The skill info is set on the new bullet before ShootBullet is given the targets.
            _bullet.SetSkillInfo(GetInfoSkillAttack());
            _bullet.ShootBullet(GetFirstTargets());
        }
    }
}
