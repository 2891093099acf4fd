/*
 * Skill whose visuals centre on the caster. When the cast starts, CoAction spawns particleObject
 * and keeps it in mParticleObjectHolder. It is parented to this object when holdEffect is set;
 * otherwise it is placed once at the unit's transform. On OnSkillNow and OnSkillEnd, with a
 * target, it spawns the shoot effect at the unit, plays the bomb sound and deals damage to all
 * targets. Stop destroys the held particle only when the cast did not finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_Animator : UnitSkillPlayer
{
    public GameObject particle_shootEffect;
    public AudioClip clipBomb;
    public GameObject particleObject;
    /// <summary>
    /// Set by CoAction to the particle it spawned; Stop destroys it after an interrupted cast.
    /// </summary>
    public GameObject mParticleObjectHolder;
    bool mSafeEnd;

    public bool holdEffect = true;  // 이펙트를 이 Player에 붙일 것 인가.

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootSkill();
    }

    protected override void OnSkillEnd()
    {
        // Unlike the other skill players, this OnSkillEnd leaves lockAnimation to CoAction.
        base.OnSkillEnd();
        // 스킬 데미지 인정.
        ShootSkill();
    }

    void ShootSkill()
    {
        if (hasTarget)
        {
            // 파티클
            PlayAtkParticle();

            // 사운드
            PSoundManager.ins.PlayEffect_Mix(clipBomb);

            // 효과 판정...
            SkillNow(ESkillShot.ALL);
        }
    }

    void PlayAtkParticle()
    {
        if (particle_shootEffect != null)
        {
            GameObject _e = Instantiate(particle_shootEffect);
            _e.transform.position = unit.tn.position;
            _e.SetActive(true);
        }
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
        // After a finished cast the held particle is left alone; only an interrupted cast destroys
        // it.
        if (mSafeEnd == false)
        {
            // 스킬 메시지가 오지 않고 종료되었다면.. 무조건 스킬 캔슬.
            if (mParticleObjectHolder != null)
            {
                Destroy(mParticleObjectHolder);
            }
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;

        if (particleObject != null)
        {
            if (holdEffect)
                mParticleObjectHolder = Instantiate(particleObject, transform);
            else
            {
                mParticleObjectHolder = Instantiate(particleObject);
                // Without holdEffect, the particle is placed at the unit's position once and does
                // not move with it afterward.
                mParticleObjectHolder.transform.position = unit.tn.position;
            }

            mParticleObjectHolder.SetActive(true);
        }

        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;

        mSafeEnd = true;

        unit.mainFSM.In(EState.HERO_THINK);
    }
}
