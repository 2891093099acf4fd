/*
 * Timed defense increase, the counterpart of the defense debuff. Play computes a positive amount
 * from the target's base defense, detaches any DEF_DOWN effects and shows an effect and an icon.
 * It then registers GetDef_Up as a defense modifier until the timer or a death, reset or
 * resource-kill notice calls Stop. Stop unregisters and destroys the object only while it is
 * playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_DefUp : Skill
{
    public override ESkill skillId { get { return ESkill.DEF_UP; } }

    private HeroUnit               mTarget;
    private float                   mPlayTime;

    public GameObject               mResEffect;
    public GameObject               mResIcon;

    BigInt                          mDefUp = 0;
    EAction                         mState = EAction.SKILL_NULL;

    public BigInt              GetDef_Up() { return mDefUp; }
    /// <summary>
    /// The percent is an integer here, so the divisor is 100: defBase 800 at 25 gives 200. A zero
    /// result is raised to 1 so a small base still gets a bonus.
    /// </summary>
    void CalculateUp(HeroUnit _target, int _defUpOrDownPersent)
    {
        mDefUp  = ((_target.unitInfo.defBase * _defUpOrDownPersent) / 100);

        if(mDefUp == 0 )
        {
            mDefUp = 1;
        }
    }

    public void                 Play(HeroUnit _onwer, int _defUpPersent, int _defDownTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState                  = EAction.SKILL_PLAY;
            CalculateUp(_target, _defUpPersent);
            mTarget                 = _target;
            mPlayTime               = _defDownTime;

            Attach();
            // This removes DEF_DOWN, and the debuff's Play removes DEF_UP, so the newer of the two
            // effects replaces the older.
            DetachOther(_target);
            PParticlePlayer.Create_Play(mResEffect, 3.0f, mTarget.tn);
            PParticlePlayer.Create_Play(mResIcon, 3.0f, mTarget.boneGauge);
            AddEvent();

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
    }

    void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        mTarget.unitInfo.AddPipeDefUpDown_ReCalculate(GetDef_Up);
        mTarget.actionNotice.Add(OnHeroNotice);
    }

    void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        // This must pass the same GetDef_Up method group used in AddEvent. Delegates built from
        // the same instance method compare equal, which lets the removal find the registered one.
        mTarget.unitInfo.RevPipeDefUpDown_ReCalculate(GetDef_Up);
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

    void Attach()
    {
        transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }

    public override void Detach()
    {
        Stop();
    }

    void           DetachOther(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.DEF_DOWN))
        {
            // Iterates a copy because each Detach reaches skillHolder.Rev through Stop and
            // RevEvent during the loop.
            List<Skill> cureSkill = new List<Skill>(_target.skillHolder.GetSkills(ESkill.DEF_DOWN));
            for (int i = 0; i < cureSkill.Count; ++i)
            {
                ((Skill_DefDown)cureSkill[i]).Detach();
             
            }
        }
    }
}
