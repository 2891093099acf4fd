/*
 * Damage-over-time burn on one hero. Play starts it only when the target can be targeted and has
 * no burn yet. Otherwise Stop, with the state still SKILL_NULL, simply destroys the new object.
 * While running, the burn follows the target and deals fixed damage once per second. It ends on
 * timeout, death or resource kill by unregistering, releasing the burn particle and destroying
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_Burn : Skill {
	
    public override ESkill skillId {
        get {
            return ESkill.BURN;
        }
    }
    //!< 스킬 실행
    public void Play(HeroUnit _onwer, int _skillValue, int _skillTime, HeroUnit _target) {
        mTargetHero = _target;
		if(mTargetHero.isLive_canTarget) {
		
	        // 이미 부운 효과가 있는 상태이면,
	        if (mTargetHero.skillHolder.HasSkill(skillId)) {
	            Stop();
	        }
	        // 화상을 입지 않은 상태이면,
	        else {
	            mState = EAction.SKILL_PLAY;
	            CalculateValue(_onwer, _skillValue);
	            mSkillTime = _skillTime;
	            Attach();
	            AddListener();
	            StartCoroutine(PlayRoutine());
	        }
		} else {
			Stop();
		}
    }
	
    void CalculateValue(HeroUnit _onwer, int _skillValue) {
        // Damage per tick is a percent of the caster's final damage: 250 with value 20 gives
        // 250*20/100 = 50. A result of 0 becomes 1.
        mBrunDamage = (_onwer.unitInfo.GetFinalDamage_BySchool() * _skillValue) / 100;
        // 최솟값
        if (mBrunDamage == 0) {
            mBrunDamage = 1;
        }
    }
	
	
    // 캐릭터 상태가 변했을때
    void ChangedHeroState(EAction _gameEvent, object _object) {
        // 캐릭터가 죽음
        if (mState == EAction.SKILL_PLAY && _gameEvent == EAction.HERO_DEAD) {
            Stop();
        }
    	// 리소스 kill
    	else if( _gameEvent == EAction.HERO_RESOURCE_KILL ) {
			// Resource kill calls Stop in any state; Stop's own state checks decide what then
			// happens.
			Stop();
    	}
    }
	
    IEnumerator PlayRoutine() {
		
		goParticleBurn.SetActive(true);
		
        // 화상스킬 지속시간 만큼 반복
        while (true) {
			
			DamageInfo _dmg = new DamageInfo();
			_dmg.isDot = true;
			_dmg.damage = mBrunDamage;
			
			if(mTargetHero != null) {
				mTargetHero.Damaged(ref _dmg, true);
			}
			
            // The first tick lands before any wait. With mSkillTime 3, the target takes ticks at
            // 0, 1 and 2 s, and the loop ends at 3 s. A value of 0 or less still gives one tick.
            yield return new WaitForSeconds(1);
            mSkillTime--;
            if (mSkillTime <= 0) {
                break;
            }
        }
        Stop();
    }
	
    public override void Stop() {
		
        if (mState == EAction.SKILL_PLAY) {
            mState = EAction.SKILL_STOP;
			
            RevListener();
			
			// Ends the damage loop at once when Stop comes from an event rather than from the loop
			// itself.
			StopAllCoroutines();
			
			// Unparented first so that destroying this object does not take the particle with it;
			// the added component handles the particle's later removal.
			goParticleBurn.transform.SetParent(null);
			goParticleBurn.AddComponent<PParticleDestroyManual>().DelayDestroy(0f, 3f);
			
            Destroy(gameObject);
            
        }
        else if(mState == EAction.SKILL_NULL) {
            Destroy(gameObject);
        }
    }
	
	
    void Attach() {
        transform.position = mTargetHero.tn.position;
        followTarget.FollowNow(mTargetHero.tn);
    }
	
	
    void AddListener() {
        mTargetHero.actionNotice.Add(new GameEventDelegate(ChangedHeroState));
        mTargetHero.skillHolder.Add(skillId, this);
    }
	
	
    void RevListener() {
        mTargetHero.actionNotice.Rev(new GameEventDelegate(ChangedHeroState));
        mTargetHero.skillHolder.Rev(skillId, this);
    }
	
    public override void Detach() {
        Stop();
    }
	public HeroUnit mTargetHero;
	public BigInt mBrunDamage;
	public float mSkillTime;
	
    public GameObject goParticleBurn;
	public FollowTarget followTarget;
	
	public EAction mState = EAction.SKILL_NULL;
}
