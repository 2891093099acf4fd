/*
 * Raises a hero's HP for a set time. Play computes an amount from the target's base HP, registers
 * GetHpUp as an HP modifier, calls ChangedHp so the new value takes effect, and plays a start
 * effect and a gauge icon. After the play time, or on death, reset or resource-kill notices, Stop
 * removes the modifier, calls ChangedHp again and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Skill_HpUp : Skill
{
    public override ESkill skillId { get { return ESkill.HP_UP; } }

    private HeroUnit                       mTarget;
    private float                           mPlayTime;

    [Header("시작 이펙트 관련")]
    public GameObject                       resStartEffect;
    public GameObject                       resIcon;
    
    BigInt                                  mHpUp       = 0;
    EAction                                 mState      = EAction.SKILL_NULL;



    public BigInt                           GetHpUp() { return mHpUp; }
    public override void                    Detach()
    {
        Stop();
    }
    /// <summary>
    /// For example, 7.5 becomes 750, and baseHp 2000 gives 2000*750/10000 = 150. There is no
    /// minimum, so a small base or percent can yield 0.
    /// </summary>
    void                                    Calculate(HeroUnit _target, float _hpUpPersentf)
    {
        int persent         = (int)(_hpUpPersentf * 100.0f);
        mHpUp               = (_target.unitHP.baseHp * persent) / 10000;
    }

    public void                             Play(HeroUnit _onwer, float _hpUpPersentf, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;

            Calculate(_target, _hpUpPersentf);


            mTarget = _target;
            mPlayTime = _playTime;

            Attach();
            AddEvent();
            PParticlePlayer.Create_Play(resStartEffect, 3.0f, _target.tn);           
            PParticlePlayer.Create_Play(resIcon, 3.0f, mTarget.boneGauge);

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
        // Only a playing instance is stopped and destroyed; in any other state the object is left
        // as it is.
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

        
        mTarget.unitHP.AddPipeHpUp_ReCalculate(GetHpUp);
        // The modifier is registered first so that the recalculation triggered here includes it.
        // RevEvent likewise removes it before its own ChangedHp.
        mTarget.ChangedHp();
        mTarget.actionNotice.Add(OnHeroNotice);

      
    }

    void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);

        mTarget.unitHP.RevPipeHpUp_ReCalculate(GetHpUp);
        mTarget.ChangedHp();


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
}
