/*
 * Applies a timed magic defense buff to a hero. Play ends any MDEF_DOWN debuffs on the target and
 * computes a positive amount from its base magic defense. It parents under the shield transform,
 * registers the getter with the magic defense pipe, shows particles and starts a timer. The timer,
 * death, reset or resource-kill notices, or Detach all reach Stop, which unregisters and destroys
 * the object. The amount is fixed when Play runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Skill_MdefUp : Skill
{
    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject resEffect;
    public GameObject resIcon;

    public override ESkill skillId {get {return ESkill.MDEF_UP;}}

    BigInt mMDefUp = BigInt.zero;
    private EAction mState = EAction.SKILL_NULL;


    public BigInt GetMDef_Up()
    {
        return mMDefUp;
    }
    /// <summary>
    /// Here the percent is a whole number divided by 100, not a fraction divided by 10000. Example:
    /// mdefBase 300 with 20 gives 300 * 20 / 100 = 60.
    /// </summary>
    private void CalculateUp(HeroUnit _target,int _effectPersent)
    {
        mMDefUp = _target.unitInfo.mdefBase * _effectPersent / 100;

        // A zero or negative result is raised to 1.
        if (mMDefUp <= 0)
            mMDefUp = 1;
    }
    

    /// <summary>
    /// 마법 방어력 버프를 건다.
    /// </summary>
    /// <param name="_onwer">스킬 보유자</param>
    /// <param name="_effectPersent">스킬 퍼센트</param>
    /// <param name="_playTime">지속시간</param>
    /// <param name="_target">적용될 대상</param>
    public void Play(HeroUnit _onwer, int _effectPersent, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;
            // Debuffs are cleared before the amount is computed and before this buff registers.
            DetachOrther(_target);
            CalculateUp(_target, _effectPersent);
            mTarget = _target;
            mPlayTime = _playTime;
            Attach();
            AddEvent();

            PParticlePlayer.Create_Play(resEffect, 3, mTarget.tn);
            PParticlePlayer.Create_Play(resIcon, 3, mTarget.boneGauge);

            mState = EAction.SKILL_PLAY;

            StartCoroutine(PlayRoutine());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(mPlayTime);

        Stop();
    }

    public override void Stop()
    {
        if (mState == EAction.SKILL_PLAY)
        {
            // The state is switched before cleanup, so calls after the first are ignored.
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
    }

    private void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        mTarget.unitInfo.AddPipeMDefUpDown_ReCalculate(GetMDef_Up);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    private void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.unitInfo.RevPipeMDefUpDown_ReCalculate(GetMDef_Up);
        mTarget.actionNotice.Rev(OnHeroNotice);
    }

    
    private void OnHeroNotice(EAction _eAction, object _o)
    {
        switch (_eAction)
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


    private void Attach()
    {
        // The object sits under the target's shield transform.
        transform.SetParent(mTarget.tnShield.transform);
        transform.localPosition = Vector3.zero;
    }

    public override void Detach()
    {
        Stop();
    }
    private void DetachOrther(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.MDEF_DOWN))
        {
            // The list is copied because each Detach changes the holder's MDEF_DOWN entries.
            List<Skill> list = new List<Skill>(_target.skillHolder.GetSkills(ESkill.MDEF_DOWN));
            for (int index = 0; index < list.Count; index++)
                ((Skill_MdefDown)list[index]).Detach();

        }
    }
}
