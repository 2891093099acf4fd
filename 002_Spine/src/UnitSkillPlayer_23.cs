/*
 * Launches a SkillBullet_Base from the unit's main hand and shows a target ring during the cast.
 * CoAction shows the ring and schedules particleObject on and off through its DelayActive. It then
 * locks animation for the skill animation's length, unlocks, sets mSafeEnd and switches to
 * HERO_THINK. ShootNow fires when a target exists and always clears the ring. Stop clears the ring
 * and, if the cast had not finished, turns the particle off immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_23 : UnitSkillPlayer
{
    public GameObject particleObject;
    public float _delayActive;
    public float _delayInactive;
    bool mSafeEnd;

    public SkillBullet_Base resSkillBullet;

    [Header("-타겟링")]
    public TargetRingPlayer targetRingPlayer;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        // Here the lock is cleared before the shot, unlike OnSkillNow, which shoots without
        // touching the lock.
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
        // The ring is cleared on any Stop; the particle is cut short only when mSafeEnd shows the
        // cast was interrupted.
        StopTargetRing();
        if (mSafeEnd == false)
        {
            if (particleObject != null)
            {
                particleObject.GetComponent<DelayActive>().InActiveNow();
            }
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;

        PlayTargetRing();

        if (particleObject != null)
        {
            particleObject.GetComponent<DelayActive>().Active(_delayActive);
            particleObject.GetComponent<DelayActive>().InActive(_delayInactive);
        }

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
            SkillBullet_Base _bullet = PUtil.CreateObject<SkillBullet_Base>(resSkillBullet.gameObject, unit.boneMainHand.position);
            _bullet.SetSkillInfo(GetInfoSkillAttack());
            _bullet.ShootBullet(GetFirstTargets());
        }

        // Cleared even when there is no target, so the ring never outlasts a shot call.
        StopTargetRing();
    }

    void PlayTargetRing()
    {
        if (targetRingPlayer != null)
        {
            targetRingPlayer.PlayTargetRing(unit);
        }
    }

    /// <summary>
    /// Clears the ring when the object is destroyed without Stop.
    /// </summary>
    private void OnDestroy()
    {
        StopTargetRing();
    }

    void StopTargetRing()
    {
        if( targetRingPlayer != null )
        {
            targetRingPlayer.StopTargetRingEffect(0);
        }
    }
}
