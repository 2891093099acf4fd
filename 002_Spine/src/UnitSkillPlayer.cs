/*
 * Base for a hero's skill performers. Init finds the HeroUnit on the parent, builds the skill and
 * skill-set tables from the hero's skill order, and subscribes to Spine animation events so
 * "skill_now", "skill_end" and "die_end" reach overridable hooks. SetSkillTarget fills per-slot
 * target lists, which SkillNow passes to IxvedexSkill when a target exists, and GetFirstTargets
 * exposes slot 0 for placing effects. Play and Stop bracket a skill by setting and clearing the
 * hero's lock and process flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class UnitSkillPlayer : MonoBehaviour {

    //이 순서에 맞춰서 실행을 시킨다.
    public InfoSkillAttack mInfoSkillAttack = new InfoSkillAttack();



    public HeroUnit unit {
        get; set;
    }

    bool mNeedReTarget;


    public virtual void Init() {
        // The component must sit on a direct child of the HeroUnit object; otherwise unit is null
        // and the next lines throw.
        unit = transform.parent.GetComponent<HeroUnit>();
        
        //팔레트에서 Hero 정보 저장
        Reset_SkillSetting();
        // Each Init adds one handler, so calling Init twice delivers every event twice.
        unit.unitAnimator.spinAnimator.AnimationState.Event += RecieveEvent;
    }
    /// <summary>
    /// Entries with skill_order 0 are skipped; for the rest the order row's skill_id picks the
    /// ESkill key, and a later entry for the same skill overwrites both the created skill and its
    /// set entry.
    /// </summary>
    public void Reset_SkillSetting() {
        InfoSkillSet[] _skillOrders = DicHero.GetSkillOrder(unit.unitCode, unit.unitRating);
        for (int i = 0; i < _skillOrders.Length; i++) {
            var _info = _skillOrders[i];
            int j = _info.skill_order;
            if (j != 0) {
                var _skill = (ESkill)DicSkillOrder.dicData[j].skill_id;
                if (!mInfoSkillAttack.dicSkill.ContainsKey(_skill)) {
                    mInfoSkillAttack.dicSkill.Add(_skill, null);
                }
                mInfoSkillAttack.dicSkill[_skill] = IxvedexSkill.CreateSkill2(_skill);

                if (!mInfoSkillAttack.dicSkillSet.ContainsKey(_skill)) {
                    mInfoSkillAttack.dicSkillSet.Add(_skill, null);
                }
                mInfoSkillAttack.dicSkillSet[_skill] = _info;
            }
        }
        mInfoSkillAttack.onwer = unit;
    }


    /// <summary>
    /// 이벤트 파라매터은 받지않는다.
    /// </summary>
    void RecieveEvent(Spine.TrackEntry _trackEntry, Spine.Event _e) {
        // Matching uses only the event name; other names are ignored and event parameters are
        // never read.
        switch (_e.data.Name) {
            case "skill_now": OnSkillNow(); break;
            case "skill_end": OnSkillEnd(); break;
            case "die_end": OnDieEnd(); break;
        }
    }


    protected virtual void OnSkillNow() {
        //모션이 실행되었다.
    }
    protected virtual void OnSkillEnd() {
        //모션의 스킬사용이 끝나고 모션이 끝나기전
    }
    protected virtual void OnDieEnd() {
        //모션이 끝나서 꺼지기 전의 텀
    }

    public virtual void Play() {
        unit.LockSkillTargetChange();
        mNeedReTarget = true;
        unit.lockAnimation = true;
        unit.isSkillProcess = true;

    }

    public virtual void Stop() {
        unit.UnLockSkillTargetChange();
        mNeedReTarget = false;
        unit.lockAnimation = false;
        unit.isSkillProcess = false;

        unit.ChangeLayerToBase();
    }

    public void SkillNow(ESkillShot _skillShot = ESkillShot.ALL) {
        if (mInfoSkillAttack.hasTarget) {
            IxvedexSkill.SkillNow(mInfoSkillAttack, _skillShot);
        }
    }

    internal bool hasTarget { get { return mInfoSkillAttack.hasTarget; } }

    internal void SetSkillTarget() {
        // While the hero holds the target lock the previous selection is kept unchanged.
        if (unit.lockSkillTargetChange) {
            return;
        }

        //스킬 타겟
        mInfoSkillAttack.selectedHeros = new Dictionary<int, List<Unit>>();
        mInfoSkillAttack.selectedHerosCount = 0;

        var _data = DicHero.dicData[unit.unitCode];
        var __data = _data.dicInfoByRating[unit.unitRating];

        InfoSkillSet[] _skillOrders = __data.skillOrders;
        List<Unit> _cachedTargetHeros = new List<Unit>();
        for (int i = 0; i < _skillOrders.Length; i++) {
            int j = _skillOrders[i].skill_order;
            if (j != 0) {
                var _info = DicSkillOrder.dicData[j];
                if (!mInfoSkillAttack.selectedHeros.ContainsKey(i)) {
                    mInfoSkillAttack.selectedHeros.Add(i, null);
                }

                ETargetting _etargetType = (ETargetting)_info.target_type;

                //이전 스킬의 타겟을 상속 받는다.
                if (_info.inherit_target) {
                    mInfoSkillAttack.selectedHeros[i] = _cachedTargetHeros;
                }
                else {
                    _cachedTargetHeros = IxvedexUnit.Get_Unit_Manager(unit, _info.target_range, _info.target_length, _info.target_count, (ETargetting)_info.target_type);
                }

                mInfoSkillAttack.selectedHeros[i] = _cachedTargetHeros;
                if (_cachedTargetHeros != null) {
                    // Inherited lists are counted again, so slot 0 with three targets and an
                    // inheriting slot 1 give a count of six.
                    mInfoSkillAttack.selectedHerosCount += mInfoSkillAttack.selectedHeros[i].Count;
                }
            }
        }
    }


    /// <summary>
    /// 스킬에서 스킬 요청에 대해서 정보 획득을 원할시 제공..
    /// </summary>
    public InfoSkillAttack GetInfoSkillAttack() {
        return mInfoSkillAttack;
    }

    public List<Unit> GetFirstTargets() {
        // A new empty list is returned when slot 0 was never filled; a stored slot-0 list is
        // returned as is.
        if (mInfoSkillAttack.selectedHeros.ContainsKey(0)) {
            return mInfoSkillAttack.selectedHeros[0];
        }
        return new List<Unit>();
    }

    /// <summary>
    /// The default no-op handler lets NoticeSkillUsingNow call it without a null check; assigning a
    /// new handler replaces it.
    /// </summary>
    public Action<bool> onNotice_SkillUsingNow = (obj) => { };
    protected void NoticeSkillUsingNow(bool _active) {
        onNotice_SkillUsingNow(_active);
    }

    /// <summary>
    /// Only HAND differs; every other kind, BOTTOM included, gives the tn position.
    /// </summary>
    public static Vector3 GetPosition(HeroUnit _heroUnit, EEffectPositionType _type) {
        switch (_type) {
            case EEffectPositionType.HAND:
            return _heroUnit.boneMainHand.position;
            case EEffectPositionType.BOTTOM:
            return _heroUnit.tn.position;
        }
        return _heroUnit.tn.position;
    }
}
