/*
 * Timed blind effect parented to the target's head bone. Play starts only on a fresh component,
 * and only if the target has no BLINDED skill yet, so blinds do not stack; otherwise the new
 * object destroys itself. While playing, it registers with the target's skill holder, the
 * AtkRateZero pipe and notices. Stop undoes all three and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_Blinded : Skill {
    public override ESkill skillId {
        get {
            return ESkill.BLINDED;
        }
    }

    public override void Detach() {
        Stop();
    }
	
    void Attach() {
        transform.SetParent(mTarget.boneHead);
        // Offset by Const.PLAYER_FRONT relative to the head bone, so the effect moves with the
        // head.
        transform.localPosition = Const.PLAYER_FRONT;
    }
	
	public void Play(HeroUnit _onwer, int _effectPersent, int _playTime, HeroUnit _target) {
		if(mState == EAction.SKILL_NULL) {
            if (!_target.skillHolder.HasSkill(skillId)) {
				
                mState = EAction.SKILL_PLAY;
                mTarget = _target;
                mPlayTime = _playTime;
				
                Attach();
                AddEvent();
				
                mState = EAction.SKILL_PLAY;
				
				PParticlePlayer.Create_Play(resIcon, 3, mTarget.boneGauge);
				
                StartCoroutine(PlayRoutine());
            } else {
                Destroy(gameObject);
            }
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
        mTarget.skillHolder.Add(skillId, this);
        // Registers this object itself, so RevEvent must pass the same object to remove it.
        mTarget.unitInfo.AddPipeAtkRateZero_Recalculate(this);
        mTarget.actionNotice.Add(new GameEventDelegate(OnHeroNotice));
    }
	
    void RevEvent() {
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.unitInfo.RevPipeAtkRateZero_Recalculate(this);
        mTarget.actionNotice.Rev(new GameEventDelegate(OnHeroNotice));
    }
	
    // 캐릭터 상태가 바뀌었을때
    void OnHeroNotice(EAction _eAction, object _o) {
        // Death, reset or resource kill end the blind early; any later Stop call does nothing.
        switch (_eAction) {
			
			// 아군 워리어가 죽음
        case EAction.HERO_DEAD:
        case EAction.HERO_RESET:
		case EAction.HERO_RESOURCE_KILL:
            Stop();
            break;
        }
    }

    #region Private
    private HeroUnit mTarget;
    private float mPlayTime;
    public Transform mEffectObject;
	public GameObject resIcon;
    private EAction mState = EAction.SKILL_NULL;
    #endregion
}
