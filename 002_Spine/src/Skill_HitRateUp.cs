/*
 * Raises a hero's hit rate for a set time. Play computes a positive amount, removes HIT_RATE_DOWN
 * effects, plays an icon on the gauge bone and registers GetHitRate_UpDown as a hit-rate modifier
 * on the target. The modifier stays until the timer or a death, reset or resource-kill notice
 * calls Stop. Stop destroys the object in every state but unregisters only when it was playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_HitRateUp : Skill
{
    public override ESkill skillId { get { return ESkill.HIT_RATE_UP; } }

    private int                     mHitRateUpDown = 0;
    private HeroUnit               mTarget;
    private float                   mPlayTime;
    [Header("아이콘 이펙트")]
    public GameObject               resEffectIcon;

    EAction                         mState = EAction.SKILL_NULL;

    public int GetHitRate_UpDown() { return mHitRateUpDown; }

    /// <summary>
    /// This uses the caster's hitRateBase, not the target's, with an integer percent: hitRateBase
    /// 500 at 20 gives 100. Zero is raised to 1.
    /// </summary>
    void CalculateValue(HeroUnit _onwer, int _persent)
    {
        mHitRateUpDown = (_onwer.unitInfo.hitRateBase * _persent) / 100;
        if(mHitRateUpDown == 0)
        {
            mHitRateUpDown = 1;
        }
    }

    void Attach()
    {
        transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }

    public void                 Play(HeroUnit _onwer, int _matkUpDown, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;
            mTarget = _target;
            mPlayTime = _playTime;

            CalculateValue(_onwer, _matkUpDown);
            Attach();
            // This removes HIT_RATE_DOWN, and the debuff removes HIT_RATE_UP, so the newer of the
            // two replaces the older.
            DetachOthers(_target);

            AddEvent();
            PParticlePlayer.Create_Play(resEffectIcon, 3.0f, mTarget.boneGauge);
             mState = EAction.SKILL_PLAY;
            StartCoroutine(PlayRoutine());
        }
        else
        {
            Destroy(gameObject);
        }
    }



    IEnumerator       PlayRoutine()
    {    
        yield return new WaitForSeconds(mPlayTime);
        Stop();
    } 

    public override void Stop()
    {
        if (mState == EAction.SKILL_PLAY)
        {
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        mTarget.unitInfo.AddPipe_HitRateUpDown_ReCalculate(GetHitRate_UpDown);
        mTarget.actionNotice.Add(OnHeroNotice);
    }

    void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        // Passes the same GetHitRate_UpDown method group as AddEvent, so the equal delegate is the
        // one removed.
        mTarget.unitInfo.RevPipe_HitRateUpDown_ReCalculate(GetHitRate_UpDown);
        mTarget.actionNotice.Rev(OnHeroNotice);

    
    }

    void              OnHeroNotice(EAction _eAction, object _o)
    {
        switch (_eAction)
        {
            case EAction.HERO_DEAD:
            case EAction.HERO_RESET:
            case EAction.HERO_RESOURCE_KILL:
                Stop();
                break;
        }
    }

    public override void Detach()
    {
        Stop();
    }

    void           DetachOthers(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.HIT_RATE_DOWN))
        {
            List<Skill> oldSkill = new List<Skill>(_target.skillHolder.GetSkills(ESkill.HIT_RATE_DOWN));
            for (int i = 0; i < oldSkill.Count; ++i)
            {
                ((Skill_HitRateDown)oldSkill[i]).Detach();
            }
        }
    }
}
