/*
 * Performs a single-shot skill. Play locks animation, starts the skill animation, spawns optional
 * target-ring and start effects at points from UnitSkillCasting_A.GetPosition, waits the clip
 * length and returns the hero to HERO_THINK. On each "skill_now" or "skill_end" Spine event while
 * a target exists, it plays a sound, spawns the hit effect and applies SkillNow with every shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_10a : UnitSkillPlayer {
    public AudioClip clipBomb;

    [Header("-타겟링")]
    public EEffectPositionType effectPosition_targetRing;
    public GameObject resTargetRing;
    [Header("-시작 이펙트")]
    public EEffectPositionType effectPosition_start;
    public GameObject resStart;
    [Header("-히트 이펙트")]
    public EEffectPositionType effectPosition;
    public GameObject resHit1;


    HeroUnit        mHoldingUnit;
    ESkill          mCheckSkill;


    public override void Init() {
        base.Init();
    }

    protected override void OnSkillNow() {
        base.OnSkillNow();
        SkillNowCheck();
    }
    protected override void OnSkillEnd() {
        base.OnSkillEnd();
        //스킬 적용감소 체크
        SkillNowCheck();
        //스킬 끝나고 Think 상태로 옮긴다.
        unit.lockAnimation = false;
    }

    void SkillNowCheck() {
        if (hasTarget) {
            PSoundManager.ins.PlayEffect_Mix(clipBomb);

            if (resHit1 != null) {
                // ENEMY_CENTER and ENEMY_BOTTOM average the slot-0 targets, while CHEST and HAND
                // use the hero's bones.
                Vector3 _pos = UnitSkillCasting_A.GetPosition(unit, GetFirstTargets(), effectPosition);
                PlayParticle(resHit1, _pos);
            }
            //콤보 어택 처리 로직
            SkillNow(ESkillShot.ALL);

            //타겟 정보는 전달 정보는 사용하지 않았다.
        }
    }

    void PlayParticle(GameObject _selectedEffect, Vector3 _position) {
        if (_selectedEffect != null) {
            GameObject _effectObj = GameObject.Instantiate(_selectedEffect);
            _effectObj.transform.position = _position;
            // The effect is mirrored to the hero's facing; no destroy timer is attached here, so
            // its removal depends on the prefab.
            _effectObj.transform.localScale = new Vector3(unit.directionByScaleX, 1, 1);
            _effectObj.SetActive(true);
        }
    }

    public override void Play() {
        base.Play();
        StartCoroutine(CoAction());
    }
    public override void Stop() {
        base.Stop();
        StopAllCoroutines();
    }

    IEnumerator CoAction() {
        unit.lockAnimation = true; 
        unit.unitAnimator.AnimSkill();

        // These effects spawn as soon as the animation starts, before any Spine event, so they use
        // whatever slot-0 targets are already selected, or an empty list.
        if (resTargetRing != null) {
            Vector3 _pos = UnitSkillCasting_A.GetPosition(unit, GetFirstTargets(), effectPosition_targetRing);
            PlayParticle(resTargetRing, _pos);
        }
        if (resStart != null) {
            Vector3 _pos = UnitSkillCasting_A.GetPosition(unit, GetFirstTargets(), effectPosition_start);
            PlayParticle(resStart, _pos);
        }


        // The length is read after AnimSkill, so the hero returns to HERO_THINK once the skill
        // clip has played in scaled time.
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        unit.mainFSM.In(EState.HERO_THINK);
    }
}
