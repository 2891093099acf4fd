/*
 * Deals damage over time to a hero. Play takes the per-tick damage from the caster's final damage
 * and makes a follow component track the target's shield point. It registers with the target and
 * starts a coroutine that hits once a second for the given count. A target that is not live, or
 * that already carries poison, makes the new instance destroy itself. Stop unregisters, hides the
 * particle, halts the coroutine and destroys the object; from SKILL_NULL it only destroys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 도트 뎀지
/// </summary>
public class Skill_Poison : Skill 
{
    
    // 도트뎀지 데미지
    public BigInt mDockDmg;
    public GameObject particleDock;

    public float mSkillTime;

    public HeroUnit mTargetHero;

    public EAction mState = EAction.SKILL_NULL;

    public FollowTarget followTarget;

    public override ESkill skillId { get { return ESkill.POISON; } }

    public void Play(HeroUnit _onwer, float _skillValue, int _skillTime, HeroUnit _targetHero)
    {
        mTargetHero = _targetHero;
        if (_targetHero.isLive_canTarget)
        {
            // The new instance is discarded while still in SKILL_NULL. The existing poison keeps
            // its own damage and remaining time.
            if (_targetHero.skillHolder.HasSkill(skillId))
            {
                Stop();
            }
            else
            {
                mState = EAction.SKILL_PLAY;
                CalculateValue(_onwer, _skillValue);
                mSkillTime = _skillTime;
                Attach();
                mTargetHero.actionNotice.Add(ChangedHeroState);
                mTargetHero.skillHolder.Add(skillId, this);
                StartCoroutine(PlayRoutine());
            }
        }
        else
        {
            Stop();
        }
    }
    private void Attach()
    {
        transform.localPosition = Vector3.zero;
        followTarget.FollowNow(mTargetHero.tnShield);
    }
    public override void Detach()
    {
        Stop();
    }
    private void CalculateValue(HeroUnit _onwer, float _skillValue)
    {
        // 도트뎀지
        int _skillPersent = (int)(_skillValue * 100);

        // Example: final damage 800 with 0.5 gives 50, then 800 * 50 / 10000 = 4 per tick. A zero
        // result becomes 1.
        mDockDmg = _onwer.unitInfo.GetFinalDamage_BySchool() * _skillPersent / 10000;
        if (mDockDmg == 0) mDockDmg = 1;
    }
    private void ChangedHeroState(EAction _gameEvent, object _object)
    {
        // Only death and resource kill end the poison. Other notices, including HERO_RESET, leave
        // it running.
        switch (_gameEvent)
        {
            case EAction.HERO_DEAD:
                Stop();
                break;
            case EAction.HERO_RESOURCE_KILL:
                Stop();
                break;
        }
    }
    private IEnumerator PlayRoutine()
    {
        particleDock.SetActive(true);
        // Damage is dealt before each wait, so the first hit is immediate. An mSkillTime of 3 hits
        // at 0, 1 and 2 seconds, and 0 still hits once.
        while (true)
        {
            DamageInfo _dmg = new DamageInfo();
            // isDot marks the damage as a tick for whatever handles it inside Damaged.
            _dmg.isDot = true;

            _dmg.damage = mDockDmg;
            if (mTargetHero != null)
                mTargetHero.Damaged(ref _dmg, true);

            yield return new WaitForSeconds(1);
            mSkillTime--;
            if (mSkillTime <=0)
                break;
        }
        Stop();
    }
    public override void Stop()
    {
        
        if (mState == EAction.SKILL_PLAY)
        {
            mState = EAction.SKILL_STOP;
            mTargetHero.actionNotice.Rev(ChangedHeroState);
            mTargetHero.skillHolder.Rev(this.skillId, this);
            particleDock.SetActive(false);
            StopAllCoroutines();
            Destroy(gameObject);
        }
        else if (mState == EAction.SKILL_NULL)
        {
            Destroy(gameObject);
        }
    }
}
