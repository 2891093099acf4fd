/*
 * Lowers a hero's hit rate for a set time. Play stores the target, computes a negative amount from
 * its base hit rate, parents to the head bone at a front offset, removes HIT_RATE_UP effects and
 * registers GetHitRate_UpDown as a hit-rate modifier. The icon plays at once, and a second
 * coroutine plays the head effect 0.9 seconds later. The main coroutine calls Stop after the play
 * time. Stop destroys the object in every state, and OnDisable also routes through Stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_HitRateDown : Skill
{
    public override ESkill skillId { get { return ESkill.HIT_RATE_DOWN; } }

    private int                     mHitRateUpDown = 0;
    private HeroUnit               mTarget;
    private float                   mPlayTime;

    public GameObject               resEffect;
    public GameObject               resIcon;
    

    EAction                         mState = EAction.SKILL_NULL;
    
   
  
    public int           GetHitRate_UpDown() { return mHitRateUpDown; }
    /// <summary>
    /// This reads mTarget, so it must run after Play sets it. For example, 12.5 becomes 1250, and
    /// hitRateBase 800 gives 800*1250/10000 = 100, stored as -100. A zero result becomes -1.
    /// </summary>
    public void          CalculateValue(float _persentf)
    {
        int persent = (int)(_persentf * 100.0f);
        int newValue    = (mTarget.unitInfo.hitRateBase  * persent) / 10000;

        if(newValue == 0)
        {
            mHitRateUpDown = -1;
        }
        else
        {
            mHitRateUpDown = -newValue;
        }
    }

    void Attach()
    {
        transform.SetParent(mTarget.boneHead);
        transform.localPosition     = Const.PLAYER_FRONT;
    }

    public void                 Play(float _hitRateDownPersentf, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;
            mTarget = _target;
            mPlayTime = _playTime;

            CalculateValue(_hitRateDownPersentf);
            Attach();
            DetachOthers(_target);

            AddEvent();
            mState = EAction.SKILL_PLAY;
            PParticlePlayer.Create_Play(resIcon, 3.0f, mTarget.boneGauge);
            
            StartCoroutine(EffectRoutine());


            StartCoroutine(PlayRoutine());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    IEnumerator       EffectRoutine()
    {
        yield return new WaitForSeconds(0.9f);
        PParticlePlayer.Create_Play(resEffect, 3.0f, mTarget.boneHead);
    }

    IEnumerator       PlayRoutine()
    {
        yield return new WaitForSeconds(mPlayTime);
        Stop();
    }
    /// <summary>
    /// A disable while playing still unregisters the modifier through Stop.
    /// </summary>
    void         OnDisable()
    {
        Stop();
    }
    public override void Stop()
    {
        if (mState == EAction.SKILL_PLAY)
        {
            // Setting SKILL_STOP before Destroy means the OnDisable that Destroy triggers lands in
            // the else branch and skips RevEvent.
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

    void DetachOthers(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.HIT_RATE_UP))
        {
            // Iterates a copy because each Detach reaches skillHolder.Rev during the loop.
            List<Skill> oldSkill = new List<Skill>(_target.skillHolder.GetSkills(ESkill.HIT_RATE_UP));
            for (int i = 0; i < oldSkill.Count; ++i)
            {
                ((Skill_HitRateUp)oldSkill[i]).Detach();
            }
        }
    }
}
