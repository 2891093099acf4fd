/*
 * Applies a timed magic attack buff to a hero, the mirror of the magic attack debuff. Play
 * computes a positive amount from the target's base magic attack and parents the object to the
 * chest bone. It ends any MATK_DOWN debuffs, registers the amount getter with the target's
 * recalculation pipe, shows particles and starts a timer. The timer, hero death, reset or resource
 * kill, or Detach all lead to Stop, which unregisters and destroys the object. Each instance runs
 * once, guarded by mState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 마력 업
/// </summary>
public class Skill_MatkUp : Skill
{
    private float mPlayTime;
    public GameObject resEffect;
    public GameObject resIcon;
    

    public override ESkill skillId { get { return ESkill.MATK_UP; } }

    private BigInt mMatkUpDown = BigInt.zero;
    private HeroUnit mTarget;
    private EAction mState = EAction.SKILL_NULL;


    public BigInt GetMatk_UpDown()
    {
        return mMatkUpDown;
    }

    
    private void CalculateValue(HeroUnit _target, float _persentf)
    {
        int _persent = (int)(_persentf * 100);

        // Example: matkBase 2000 with 0.25 gives 25, then 2000 * 25 / 10000 = 5.
        mMatkUpDown =  _target.unitInfo.matkBase * _persent / 10000;
        // A zero or negative result is raised to 1, so the buff always adds something.
        if (mMatkUpDown <= 0)
            mMatkUpDown = 1;
    }

    private void Attach()
    {
        // Unlike the debuff, which sits on the hero root, this object sits under the chest bone.
        transform.SetParent(mTarget.boneChest.transform);
        transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// 공격력 버프를 건다.
    /// </summary>
    /// <param name="_onwer">스킬 보유자</param>
    /// <param name="_effectPersent">스킬 퍼센트</param>
    /// <param name="_playTime">지속시간</param>
    /// <param name="_target">적용될 대상</param>
    public void Play(HeroUnit _onwer, float _matkUpDown, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;

            mTarget = _target;
            mPlayTime = _playTime;
            CalculateValue(_target, _matkUpDown);
            Attach();
            // This runs before AddEvent, so the removed debuffs are gone from the holder before
            // this buff is added.
            DetachOthers(_target);
            AddEvent();
            PParticlePlayer.Create_Play(resEffect, 0.2f, 3, mTarget.tn);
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
            // Setting SKILL_STOP first makes later Stop calls from the timer or notices do
            // nothing.
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
    }

    private void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        // This uses the same pipe as the debuff, so ups and downs feed one recalculation.
        mTarget.unitInfo.AddPipeMatkUpDown_ReCalculate(GetMatk_UpDown);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    private void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.unitInfo.RevPipeMatkUpDown_ReCalculate(GetMatk_UpDown);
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

    public override void Detach()
    {
        Stop();
    }

    /// <summary>
    /// 다른 버프는 끈다.
    /// </summary>
    /// <param name="_target"></param>
    private void DetachOthers(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.MATK_DOWN))
        {
            // The list is copied because each Detach removes itself from the holder through Stop.
            List<Skill> list = new List<Skill>(_target.skillHolder.GetSkills(ESkill.MATK_DOWN));
            for (int index = 0; index < list.Count;index++ )
                ((Skill_MatkDown)list[index]).Detach();
        }
    }
}
