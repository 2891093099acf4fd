/*
 * Heals a hero over time. Play checks the target is live and the instance unused, works out a
 * per-tick amount from the caster's final damage, parents to the target and registers with its
 * skill holder and notices. A coroutine plays a sound and then heals once per second for the given
 * count. Stop runs when the count ends, or on death, reset or resource kill. It unregisters, halts
 * the coroutine and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 치유 
/// </summary>
public class Skill_Play : Skill
{

    public override ESkill skillId { get { return ESkill.PLAY; } }
    
    public AudioClip sndRecovery;

    
    public HeroUnit mTargetHero;
    public BigInt mHealPoint;

    public GameObject resStartEffect;

    public EAction mState = EAction.SKILL_NULL;

    /// <summary>
    /// 계산해준다.
    /// </summary>
    /// <param name="_hero"></param>
    public void CalHealValue(float _persent, HeroUnit _hero)
    {
        // The amount comes from the caster, which Play passes as _hero.
        BigInt healValue = _hero.unitInfo.GetFinalDamage_BySchool();
        // A positive percent scales the damage, and the float is truncated to a whole percent.
        // Example: damage 400 at 25 heals 400 * 25 / 100 = 100 per tick. A zero or negative
        // percent leaves the full damage.
        if (_persent > 0)
            healValue = healValue * (int)_persent / 100;

        // A zero amount becomes 1, so each tick heals at least one point.
        if (healValue == 0)
            mHealPoint = new BigInt(1);
        else
            mHealPoint = healValue;
    }

    private void Attach()
    {
        transform.SetParent(mTargetHero.transform);
        transform.localPosition = Vector3.zero;
    }

    public override void Detach()
    {
        Stop();
    }

    /// <summary>
    /// 재생
    /// </summary>
    public void Play(HeroUnit _onwerHero, int _skilPersent, int _playTime, HeroUnit _targetHero)
    {
        // A dead or untargetable hero, or an already used instance, makes the object destroy
        // itself without healing.
        if (_targetHero.isLive_canTarget && mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;

            mTargetHero = _targetHero;
            CalHealValue(_skilPersent, _onwerHero);
            Attach();
            mTargetHero.skillHolder.Add(skillId, this);
            mTargetHero.actionNotice.Add(ChangedHeroState);

            PParticlePlayer.Create_Play(resStartEffect, 3, mTargetHero.tn);
            StartCoroutine(PlayRoutine(_playTime));
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void ChangedHeroState(EAction _gameEvent, object _object)
    {
        switch (_gameEvent)
        {
            case EAction.HERO_DEAD:
                Stop();
                break;
            case EAction.HERO_RESET:
                Stop();
                break;
            case EAction.HERO_RESOURCE_KILL:
                Stop();
                break;
        }
    }
    private IEnumerator PlayRoutine(float _playTime)
    {
        PSoundManager.ins.PlayOneShot(sndRecovery);
        // Healing comes after each one-second wait, so the first tick lands one second in. A
        // _playTime of 3 heals three times, and 0 or less still heals once because the count is
        // checked after healing.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            mTargetHero.PlusHP(mHealPoint);

            _playTime--;
            if (_playTime <= 0)
                break;
        }
        Stop();
    }
    public override void Stop()
    {
        if (mState == EAction.SKILL_PLAY)
        {
            mTargetHero.skillHolder.Rev(skillId, this);
            mTargetHero.actionNotice.Rev(ChangedHeroState);
            // StopAllCoroutines ends the tick loop when Stop comes from a hero notice rather than
            // from the loop.
            StopAllCoroutines();

            Destroy(gameObject);
        }
    }
}
