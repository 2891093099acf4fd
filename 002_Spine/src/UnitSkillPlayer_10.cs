/*
 * Performs a two-way combo skill. It watches the hero's current target and, whenever that enemy
 * gains or loses the skill named by the COMBO_ATTACK order's extra1 value, sets mCanSkill2 and
 * reports it through NoticeSkillUsingNow. Play then picks the second or first skill animation, and
 * the Spine events apply SkillNow with the matching ESkillShot. Init must run once, after the
 * skill tables are built, since it reads the COMBO_ATTACK entry and subscribes to the hero's
 * action notices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_10 : UnitSkillPlayer {


    HeroUnit        mHoldingUnit;
    ESkill          mCheckSkill;
    bool            mCanSkill2;
    public AudioClip clipBomb;
    bool isSecondSkill;


    public override void Init() {
        base.Init();
        // Throws if the hero's skill order has no COMBO_ATTACK entry, as the dictionary lookup is
        // not guarded.
        SetCheckEnemySkillID();
        unit.actionNotice.Add(OnChangedTarget);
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

        PSoundManager.ins.PlayEffect_Mix(clipBomb);

        //콤보 어택 처리 로직
        if (isSecondSkill) {
            // isSecondSkill is fixed when CoAction starts, so a combo-state change during the
            // animation does not switch the shot kind.
            SkillNow(ESkillShot.SECOND);
        }
        else {
            SkillNow(ESkillShot.FIRST);
        }
        //타겟 정보는 전달 정보는 사용하지 않았다.
    }

    public override void Play() {
        base.Play();
        StartCoroutine(CoAction());
    }
    public override void Stop() {
        base.Stop();
        StopAllCoroutines();
    }

    ESkill TargetTypeToSKill(int _targetType) {
        return (ESkill)_targetType;
    }

    /// <summary>
    /// 적이 어떤 상태 스킬을 갖고 있을때 공격할지 체크
    /// </summary>
    void SetCheckEnemySkillID() {
        //콤보형.. 특정 스킬이 있을때만 적용하는 스킬
        int _skillID = mInfoSkillAttack.dicSkillSet[ESkill.COMBO_ATTACK].skill_order;
        var _combo = DicSkillOrder.dicData[_skillID];
        mCheckSkill = TargetTypeToSKill(_combo.extra1);
    }


    //unit 쪽 값을 받는다.
    void SetEnemyTarget(Unit _unit) {
        if (_unit != null) {
            // The cast requires the target to be a HeroUnit; any other Unit type throws
            // InvalidCastException.
            mHoldingUnit = (HeroUnit)_unit;
        }
        else {
            mHoldingUnit = null;
        }

        CheckCanComboAttack();
    }

    void Rev_OldTargetEvent() {

        if (mHoldingUnit != null) {
            mHoldingUnit.actionNotice.Rev(OnMessageFromEnemey);
        }
    }
    void Add_TargetEvent() {

        if (mHoldingUnit != null) {
            mHoldingUnit.actionNotice.Add(OnMessageFromEnemey);
        }
    }

    void OnMessageFromEnemey(EAction _e, object _o) {
        switch (_e) {
            case EAction.HERO_SKILL_ATTACHED:
            case EAction.HERO_SKILL_DETACHED:
            CheckCanComboAttack();
            break;
        }
    }

    void CheckCanComboAttack() {

        // With no held enemy, mCanSkill2 keeps its previous value.
        if (mHoldingUnit != null) {
            if (mHoldingUnit.skillHolder.HasSkill(mCheckSkill)) {
                mCanSkill2 = true;
                NoticeSkillUsingNow(true);
            }
            else {
                mCanSkill2 = false;
                NoticeSkillUsingNow(false);
            }
        }
    }

    void OnChangedTarget(EAction _e, object _o) {
        if (_e != EAction.HERO_CHANGED_TARGET) {
        }
        else {//enemy target
            // The order matters: leave the old enemy's notices before replacing mHoldingUnit, then
            // join the new one, so only the current target's attach and detach events arrive.
            Rev_OldTargetEvent();
            SetEnemyTarget(unit.targetUnit);
            Add_TargetEvent();
        }
    }


    IEnumerator CoAction() {
        unit.lockAnimation = true;

        //스킬이 없을때는 스킬1로 사용
        if (mCanSkill2) {
            isSecondSkill = true;
            unit.unitAnimator.AnimSKill2();
        }
        else {
            isSecondSkill = false;
            unit.unitAnimator.AnimSkill();
        }

        // The length is read right after the chosen animation starts, so the wait matches
        // whichever clip was played.
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        unit.mainFSM.In(EState.HERO_THINK);
    }
}
