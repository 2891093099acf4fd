/*
 * Timed attack buff on one hero, run the same way as the attack debuff but with a positive value.
 * Play on a fresh component sets the target, computes the bonus, attaches, and stops any ATK_DOWN
 * on the target. It then registers with the target's skill holder, attack pipe and notices, and
 * spawns effect and icon. After the play time, or on the target's death, reset or resource kill,
 * Stop unregisters and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_AtkUp : Skill {
	
    public override ESkill skillId {
        get {
            return ESkill.ATK_UP;
        }
    }
	
    public BigInt GetAtk_Up() {
        return mDmgUp;
    }

    void Attach() {
		transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }
	
    void Calculate(float _atkUpf) {
        // float → int
        int _int = (int)(_atkUpf * 100);
        // Example: value 0.3 gives _int = 30, so atkBase 1000 yields 1000*30/10000 = 3. A result
        // of 0, as with a small atkBase, becomes 1, so the value is never 0.
        mDmgUp = (mTarget.unitInfo.atkBase * _int) / 10000;
        if (mDmgUp == 0) {
            mDmgUp = 1;
        }
    }
	
    public void Play(float _atkUpPersentf, int _dmgUpTime, HeroUnit _target) {
        if (mState == EAction.SKILL_NULL) {
            mState = EAction.SKILL_PLAY;
            mTarget = _target;
            // Must come after mTarget is set, because Calculate reads the target's atkBase.
            Calculate(_atkUpPersentf);
            mPlayTime = _dmgUpTime;
            Attach();
            DetachOther(_target);
            AddEvent();
			
            AttachParticle();
			
            PParticlePlayer.Create_Play(resEffect, 0.2f, 3, mTarget.tn);
			PParticlePlayer.Create_Play(resIcon, 3, mTarget.boneGauge);
			
            mState = EAction.SKILL_PLAY;
            StartCoroutine(PlayRoutine());
        } else {
            Destroy(gameObject);
        }
    }
	
	void AttachParticle() {
		
		
	}
	
	void DetachParticle() {
		
	}
	
    IEnumerator PlayRoutine() {
        yield return new WaitForSeconds(mPlayTime);
        Stop();
    }
	
	
    public override void Stop() {
        // Only a playing skill stops. If both the timer and a hero notice call Stop, the second
        // call does nothing.
        if (mState == EAction.SKILL_PLAY) {
            mState = EAction.SKILL_STOP;
			
            RevEvent();
            DetachParticle();
			
            Destroy(gameObject);
        }
    }
	
    // 이벤트 등록
    void AddEvent() {
        mTarget.skillHolder.Add(ESkill.ATK_UP, this);
        mTarget.unitInfo.AddPipeAtk_ReCalculate(GetAtk_Up);
        mTarget.actionNotice.Add(new GameEventDelegate(OnHeroNotice));
    }
    void RevEvent() {
        mTarget.skillHolder.Rev(ESkill.ATK_UP, this);
        mTarget.unitInfo.RevPipeAtk_ReCalculate(GetAtk_Up);
        mTarget.actionNotice.Rev(new GameEventDelegate(OnHeroNotice));
    }
	
    // 캐릭터 상태가 바뀌었을때
    void OnHeroNotice(EAction _eAction, object _o) {
        switch (_eAction) {
			
			// 아군 워리어가 죽음
        case EAction.HERO_DEAD:
        case EAction.HERO_RESET:
			
		case EAction.HERO_RESOURCE_KILL:
            Stop();
            break;
        }
    }
	
    // 캐릭터 연결 해제
    public override void Detach() {
        Stop();
    }
	
    // 충돌(Atk_Up을 얻고 있으면, Atk_Down을 스킬을 삭제)
    void DetachOther(HeroUnit _target) {
        if (_target.skillHolder.HasSkill(ESkill.ATK_DOWN)) {
            // Iterates a copy because each Detach removes that skill from this same holder through
            // Rev.
            List<Skill> _datas = new List<Skill>(_target.skillHolder.GetSkills(ESkill.ATK_DOWN));
            for (int _i = 0; _i < _datas.Count; ++_i) {
                ((Skill_AtkDown)_datas[_i]).Detach();
            }
        }
    }
	
	
	
    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject resEffect;
    public GameObject resIcon;
    private BigInt mDmgUp = 0;
    private EAction mState = EAction.SKILL_NULL;
}
