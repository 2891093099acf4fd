/*
 * Performs a skill by playing the skill animation for its full length, firing an attack particle,
 * a sound and SkillNow on both the Spine "skill_now" and "skill_end" events, and then sending the
 * hero to HERO_THINK. An optional particleObject is switched on and off through DelayActive
 * delays, and mSafeEnd records whether the animation completed, so Stop forces the particle off
 * only for an interrupted skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_01 : UnitSkillPlayer {
    public EEffectPositionType hitEffectPositionType = EEffectPositionType.HAND;
    public GameObject particle_atk;
    public AudioClip clipBomb;
    public GameObject particleObject;
    public float _delayActive;
    public float _delayInactive;
    bool mSafeEnd;

    protected override void OnSkillNow() {
        base.OnSkillNow();
        ShootSkill();
    }

    protected override void OnSkillEnd() {
        base.OnSkillEnd();

        //스킬이 바뀌어서 들어왓는지 확인
        ShootSkill();
    }

    void ShootSkill() {
        if (hasTarget) {
            PlayAtkParticle();
            PSoundManager.ins.PlayEffect_Mix(clipBomb);
            SkillNow();
        }
    }

    void PlayAtkParticle() {
        if (particle_atk != null) {
            GameObject _effectObj = GameObject.Instantiate(particle_atk);
            // The X scale mirrors the effect to the hero's facing.
            _effectObj.transform.localScale = new Vector3(unit.directionByScaleX, 1, 1);
            _effectObj.transform.position = GetPosition(unit, hitEffectPositionType);
            _effectObj.SetActive(true);
            // The prefab must carry a DelayDestroy component; the instance is removed after 3
            // seconds.
            _effectObj.GetComponent<DelayDestroy>().DelayKill(3);
        }
    }



    public override void Play() {
        base.Play();
        StartCoroutine(CoAction());
    }
    public override void Stop() {
        base.Stop();
        StopAllCoroutines();
        if (mSafeEnd == false && particleObject != null) {
            particleObject.GetComponent<DelayActive>().InActiveNow();
        }
    }

    IEnumerator CoAction() {
        mSafeEnd = false;


        if (particleObject != null) {
            particleObject.GetComponent<DelayActive>().Active(_delayActive);
            particleObject.GetComponent<DelayActive>().InActive(_delayInactive);
        }

        //지자체는 공격후 think하는 상태로 전환한다.
        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        // Read right after AnimSkill so the length is the skill clip's; the wait runs in scaled
        // time.
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }
}
