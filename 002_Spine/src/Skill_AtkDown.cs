/*
 * Timed attack debuff placed on one hero. Play, which works only on a fresh component, computes a
 * negative attack value, parents the object to the target and stops any ATK_UP on it. It then
 * spawns effect and icon and registers with the target's skill holder, attack pipe and notices. A
 * coroutine calls Stop after the play time; Stop unregisters and destroys the object, so each
 * instance is single-use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_AtkDown : Skill {
	
	#region base
    public override ESkill skillId {
        get {
            return ESkill.ATK_DOWN;
        }
    }
	
    public BigInt GetAtk_Down() {
        return mAtkDown;
    }
	
    void Attach() {
        transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }
	
    void CalculateValue(float _dmgUpf) {
        int o = (int)(_dmgUpf * 100);
		
        // 음수 연산. ->
        mAtkDown = -(mTarget.unitInfo.atkBase * o / 10000);
        if (mAtkDown == 0) {
            mAtkDown = -1;
        }
    }
	
    public void Play(float _skillValuef, int _playTIme, HeroUnit _target) {
        // Any state other than SKILL_NULL means this object was already used, so it destroys
        // itself instead.
        if (mState == EAction.SKILL_NULL) {
			
            mState = EAction.SKILL_PLAY;
			
            mTarget = _target;
			
            mPlayTime = _playTIme;
            CalculateValue(_skillValuef);
			
            Attach();
            DetachOther(_target);
			
            PParticlePlayer.Create_Play(mResEffect, 3, mTarget.tn);
            PParticlePlayer.Create_Play(mResIcon, 3, mTarget.boneGauge);
			
            AddEvent();
			
            mState = EAction.SKILL_PLAY;
            StartCoroutine(PlayRoutine());
        } else {
            Destroy(gameObject);
        }
    }
	
    IEnumerator PlayRoutine() {
        yield return new WaitForSeconds(mPlayTime);
        Stop();
    }
	
    public override void Stop() {
        if (mState == EAction.SKILL_PLAY) {
            mState = EAction.SKILL_STOP;
			
            RevEvent();
            Destroy(gameObject);
        }
    }
	
    void AddEvent() {
        mTarget.skillHolder.Add(ESkill.ATK_DOWN, this);
        // RevEvent removes the same GetAtk_Down method, so these registrations must stay paired.
        mTarget.unitInfo.AddPipeAtk_ReCalculate(GetAtk_Down);
        mTarget.actionNotice.Add(new GameEventDelegate(OnHeroNotice));
    }
	
    void RevEvent() {
        mTarget.skillHolder.Rev(ESkill.ATK_DOWN, this);
        mTarget.unitInfo.RevPipeAtk_ReCalculate(GetAtk_Down);
        mTarget.actionNotice.Rev(new GameEventDelegate(OnHeroNotice));
    }
	
    void OnHeroNotice(EAction _eAction, object _o) {
        switch (_eAction) {
        case EAction.HERO_DEAD:
        case EAction.HERO_RESET:
        case EAction.HERO_RESOURCE_KILL:
            Stop();
            break;
        }
    }
	
    public override void Detach() {
        Stop();
    }
	
    void DetachOther(HeroUnit _target) {
        if (_target.skillHolder.HasSkill(ESkill.ATK_UP)) {
            // Copies the list because each Detach stops that skill, which calls Rev on this same
            // holder while the loop runs.
            List<Skill> _datas = new List<Skill>(_target.skillHolder.GetSkills(ESkill.ATK_UP));
            for (int _i = 0; _i < _datas.Count; ++_i) {
                ((Skill_AtkUp)_datas[_i]).Detach();
            }
        }
    }
	#endregion
	
    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject mResEffect;
    public GameObject mResIcon;
    private BigInt mAtkDown = 0;
    private EAction mState = EAction.SKILL_NULL;
}
