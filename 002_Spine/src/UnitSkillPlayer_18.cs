/*
 * Runs one skill cast. Play shows a target ring at the first targets' ring point and starts
 * CoAction. CoAction locks the unit's animation, plays the skill animation and waits for its
 * measured length. It then unlocks the animation, sets mSafeEnd and moves the state machine to
 * HERO_THINK. OnSkillNow and OnSkillEnd both call AtkNow, which plays the hit sound, spawns the
 * hit effect and deals damage to all targets, only when a target exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_18 : UnitSkillPlayer
{
    /// <summary>
    /// False from the start of CoAction until its animation wait finishes; it stays false if Stop
    /// cuts the coroutine off first.
    /// </summary>
    public bool mSafeEnd;

    [Header("타겟링.")]
    public GameObject resTargetRing;

    [Header("공격 사운드")]
    public AudioClip clipHit;

    [Header("공격 이펙트")]
    public GameObject resHitEffect;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        AtkNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        AtkNow();
        // The lock is cleared here as well as at the end of CoAction, because StopAllCoroutines in
        // Stop can end CoAction before it reaches its own unlock.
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

    void PlayTargetRing()
    {
        GameObject _e = Instantiate(resTargetRing);
        _e.transform.position = Unit.AveragePositionForTargetRing(GetFirstTargets());
        _e.SetActive(true);
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;
        PlayTargetRing();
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
        // Sound, effect and damage are skipped together when there is no target, so the hit effect
        // never appears without damage.
        if (hasTarget)
        {
            // 사운드
            PlayHitSound();

            // 이펙트
            PlayHitEffect();

            // 데미지
            SkillNow(ESkillShot.ALL);
        }
    }

    void PlayHitSound()
    {
        PSoundManager.ins.PlayOneShot(clipHit);
    }

    void PlayHitEffect()
    {
        GameObject _e = Instantiate(resHitEffect);
        // Uses the same ring point as the target ring, so the hit effect lands where the ring was
        // shown.
        _e.transform.position = Unit.AveragePositionForTargetRing(GetFirstTargets());
        _e.SetActive(true);
    }
}
