/*
 * Performs a skill by playing its animation for the full clip length and, on each "skill_now" or
 * "skill_end" Spine event while a target exists, spawning a hit effect, playing a sound and
 * applying the skill through SkillNow. A ready particle set is activated at the start and forced
 * off in Stop only if the animation did not finish, as tracked by mSafeEnd. Afterwards the hero
 * moves to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_01a : UnitSkillPlayer {
    public TargetBone targetBone;
    public GameObject particleSet_ready;
    public GameObject particleSet_hit;
    public AudioClip clipBomb;
    bool mSafeEnd;

    protected override void OnSkillNow() {
        base.OnSkillNow();
        ShootSkill();
    }

    void ShootSkill() {
        if (hasTarget) {
            PlayAtkParticle();
            PSoundManager.ins.PlayEffect_Mix(clipBomb);
            SkillNow();
        }
    }

    protected override void OnSkillEnd() {
        base.OnSkillEnd();
        //스킬이 바뀌어서 들어왓는지 확인
        ShootSkill();
    }

    void PlayAtkParticle() {
        if (particleSet_hit != null) {
            GameObject _effectObj = GameObject.Instantiate(particleSet_hit);
            Vector3 _pos = Vector3.zero;
            // Hand uses the main-hand bone and Enemys averages the slot-0 targets; any other
            // TargetBone value leaves the effect at the world origin.
            switch (targetBone) {
                case TargetBone.Hand:
                _pos = unit.boneMainHand.position;
                break;
                case TargetBone.Enemys:
                _pos = Unit.AveragePosition(GetFirstTargets());
                break;
            }
            _effectObj.transform.position = _pos;
            _effectObj.SetActive(true);
            // The hit prefab must carry DelayDestroy; DelayKill runs with its default delay.
            _effectObj.GetComponent<DelayDestroy>().DelayKill();
        }
    }

    public override void Play() {
        base.Play();
        StartCoroutine(CoAction());
    }
    public override void Stop() {
        base.Stop();
        StopAllCoroutines();
        if (mSafeEnd == false && particleSet_ready != null) {
            particleSet_ready.GetComponent<DelayActive>().InActiveNow();
        }
    }

    IEnumerator CoAction() {
        mSafeEnd = false;


        if (particleSet_ready != null) {
            particleSet_ready.GetComponent<DelayActive>().Active();
        }

        //공격 이펙트 생성과 즉시 스킬 end맥인 이펙트
        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        // The length is read right after AnimSkill, so the wait matches the skill clip in scaled
        // time.
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }
}
