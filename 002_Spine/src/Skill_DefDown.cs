/*
 * Applies a timed defense reduction to one hero. Play computes a negative defense amount from the
 * target's base defense, removes any DEF_UP effects on that target, parents itself to the target
 * and registers GetDef_Down as a defense modifier. A coroutine then calls Stop after the given
 * time, and hero death, reset or resource-kill notices take the same path. mState moves from
 * SKILL_NULL to SKILL_PLAY to SKILL_STOP, so each instance plays at most once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


 

public class Skill_DefDown : Skill
{
    public override ESkill skillId { get { return ESkill.DEF_DOWN; } }


    private HeroUnit               mTarget;
    private float                   mPlayTime;

    [Header("시작 이펙트")]
    public GameObject               resStartEffect;
    [Header("시작 이펙트 아이콘")]
    public GameObject               resStartEffectIcon;

    /// <summary>
    /// Signed defense change read through GetDef_Down; it is negative while playing.
    /// </summary>
    BigInt                          mDefUpOrDown = 0;
    EAction                         mState       = EAction.SKILL_NULL;

   
    public BigInt              GetDef_Down()  { return mDefUpOrDown; }
    /// <summary>
    /// The float percent is scaled by 100 and truncated, so the divisor is 10000. For example, 15.5
    /// with defBase 1000 gives 1550, then 1000*1550/10000 = 155, stored as -155. A zero result
    /// becomes -1 so a weak target still loses some defense.
    /// </summary>
    void CalculateUpOrDown(HeroUnit _target, float _defUpOrDownPersentf)
    {
        int downPersent   = (int)(_defUpOrDownPersentf * 100.0f);
        mDefUpOrDown      = -((_target.unitInfo.defBase * downPersent) / 10000);

        if( mDefUpOrDown == 0)
        {
            mDefUpOrDown = -1;
        }
    }

    void Attach()
    {
        this.transform.SetParent(mTarget.tn);
        this.transform.localPosition       = Vector3.zero;
    }

    public void                 Play(HeroUnit _onwer, float _defUpOrDownPersentf, int _defDownTime, HeroUnit _target)
    {
        // A second Play on an instance that already started destroys it instead of restarting it.
        if (mState == EAction.SKILL_NULL)
        {
            mState                  = EAction.SKILL_PLAY;
            CalculateUpOrDown(_target, _defUpOrDownPersentf);
            mTarget                 = _target;
            mPlayTime               = _defDownTime;

            Attach();
            // DEF_UP effects are removed before this one registers, so a debuff replaces an active
            // buff.
            DetachDefUp(_target);
            AddEvent();

            PParticlePlayer.Create_Play(resStartEffect, 3.0f, mTarget.boneChest);
            PParticlePlayer.Create_Play(resStartEffectIcon, 3.0f, mTarget.boneGauge);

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
        // Only a playing instance is stopped. Setting SKILL_STOP first makes later calls from the
        // timer or a notice do nothing.
        if (mState == EAction.SKILL_PLAY)
        {
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
    }

    void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        mTarget.unitInfo.AddPipeDefUpDown_ReCalculate(GetDef_Down);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.unitInfo.RevPipeDefUpDown_ReCalculate(GetDef_Down);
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
    void           DetachDefUp(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.DEF_UP))
        {
            // The loop walks a copy because each Detach ends in RevEvent, which calls
            // skillHolder.Rev while the loop runs.
            List<Skill> oldSkill = new List<Skill>(_target.skillHolder.GetSkills(ESkill.DEF_UP));
            for (int i = 0; i < oldSkill.Count; ++i)
            {
                ((Skill_DefUp)oldSkill[i]).Detach();
            }
        }
    }


    void            PlayStartEffect()
    {
    
    }

    void            PlayStartEffectIcon()
    {
       
    }
}
