/*
 * Freezes a hero. Play puts the target's state machine into HERO_LOCK_ACTION for the skill time,
 * sets its animator time scale to 0, makes the stun effect follow the shield transform and removes
 * any BURN effects. When the timer ends, Stop restores time scale 1 and unregisters, and a hero
 * that is still alive goes back to HERO_THINK. Death, resource-kill and
 * DETACH_SKILL_HERO_ACTION_LOCK notices also call Stop. Stop destroys an instance that never
 * started.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;




public class Skill_Freezing : Skill
{
    public override ESkill skillId { get { return ESkill.FREEZING; } }
    public HeroUnit mTargetHero;
    public float mSkillTime;

    [Header("직접연결")]
    public GameObject mStunEffect;
    public FollowTarget followTarget;

    public EAction  mState = EAction.SKILL_NULL;

    public override void Detach()
    {
        Stop();
    }

    public void                 Play  (HeroUnit _onwer, int _skillTime, HeroUnit _targetHero)
    {
        mTargetHero = _targetHero;
        if(mTargetHero.isLive_canTarget == true)
        {

            // If the target is already frozen, Stop runs while mState is still SKILL_NULL, so this
            // new instance is only destroyed and the existing freeze keeps its time.
            if (_targetHero.skillHolder.HasSkill(skillId))
            {
                Stop();
            }
            else
            {
                mState = EAction.SKILL_PLAY;
                transform.SetParent(mTargetHero.tn);
                transform.localPosition = Vector3.zero;

                _targetHero.mainFSM.In(EState.HERO_LOCK_ACTION, _skillTime);
                _targetHero.unitAnimator.SetTimeScale(0);
                Attach();
                mTargetHero.actionNotice.Add(ChangedHeroState);
                mTargetHero.skillHolder.Add(skillId,this);
                DetachOther(_targetHero);
                // mSkillTime must be set before StartCoroutine, because the coroutine runs up to
                // its first yield at once and reads the value there.
                mSkillTime = _skillTime;
                StartCoroutine(PlayRoutine());
            }
        }
        else
        {
            Stop();
        }

    }
    void ChangedHeroState(EAction _gameEvent, System.Object _object)
    {
        if (_gameEvent == EAction.HERO_DEAD)
        {
            Stop();         
        }
        else if (_gameEvent == EAction.HERO_RESOURCE_KILL)
        {
            Stop();
        }
        else if (_gameEvent == EAction.DETACH_SKILL_HERO_ACTION_LOCK)
        {
            Stop();
        }
    }
    IEnumerator       PlayRoutine()
    {
        yield return new WaitForSeconds(mSkillTime);
        // Destroy takes effect at the end of the frame, so the lines after Stop still run against
        // mTargetHero.
        Stop();

        if (mTargetHero.isLive1)
        {
            mTargetHero.mainFSM.In(EState.HERO_THINK, null);
        }
    }

   
    public override void Stop()
    {
        if (mState == EAction.SKILL_PLAY)
        {
            mState      = EAction.SKILL_STOP;
            mStunEffect.SetActive(false);
            mTargetHero.actionNotice.Rev(ChangedHeroState);
            mTargetHero.skillHolder.Rev(skillId, this);
            StopAllCoroutines();
            // Undoes the time scale of 0 set in Play; without this the hero's animation would stay
            // frozen.
            mTargetHero.unitAnimator.SetTimeScale(1);
            Destroy(gameObject);
        }

        else if(mState == EAction.SKILL_NULL)
        {
            Destroy(gameObject);
        }
    }

    void DetachOther(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.BURN))
        {
            List<Skill> cureSkill = new List<Skill>(_target.skillHolder.GetSkills(ESkill.BURN));
            for (int i = 0; i < cureSkill.Count; ++i)
            {
                ((Skill_Burn)cureSkill[i]).Detach();
            }
        }
    }
    void Attach()
    {
        transform.localPosition = Vector3.zero;
        followTarget.FollowNow(mTargetHero.tnShield);
    }

}
