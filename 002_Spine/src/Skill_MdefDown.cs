/*
 * Applies a timed magic defense debuff to a hero. Play first ends any MDEF_UP buffs, then computes
 * a negative amount from the target's base magic defense. It parents to the hero root, shows
 * particles on the shield and gauge points, registers the getter with the magic defense pipe and
 * starts a timer. Stop, reached from the timer, from death, reset or resource-kill notices, or
 * from Detach, unregisters and destroys the object once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_MdefDown : Skill
{
    public override ESkill skillId { get { return ESkill.MDEF_DOWN; } }

    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject resEffect;
    public GameObject resIcon;


    BigInt mMdefDown = BigInt.zero;
    private EAction mState = EAction.SKILL_NULL;

    public BigInt GetMdef_Down()
    {
        return mMdefDown;
    }

    private void CalculateValue(HeroUnit _target, float _skillPersentf)
    {
        // Example: mdefBase 400 with 0.75 gives 75, then 400 * 75 / 10000 = 3, stored as -3.
        int _skillPersent = (int)(_skillPersentf * 100);

        BigInt valueDown = _target.unitInfo.mdefBase * _skillPersent / 10000;
        // A zero result becomes -1, so the debuff always removes at least one point.
        if (valueDown == 0)
            mMdefDown = new BigInt(-1);
        else
            mMdefDown = -1 * valueDown;
    }

    private void Attach()
    {
        transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 몬스터가 낸 마력 디버프에 걸림
    /// </summary>
    /// <param name="_onwer">스킬 보유자</param>
    /// <param name="_effectPersent">스킬 퍼센트</param>
    /// <param name="_playTime">지속시간</param>
    /// <param name="_target">적용될 대상</param>
    public void Play(HeroUnit _onwer, float _skillPersentf, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            mState = EAction.SKILL_PLAY;
            // This runs before mTarget is set, so it works from the parameter directly.
            DetachOrther(_target);
            CalculateValue(_target, _skillPersentf);
            mTarget = _target;
            mPlayTime = _playTime;
            Attach();
            Vector3 forward = PUtil.ProjectionX(mTarget.boneChest.position, mTarget.tn.position);
            // The effect plays at the shield transform and the icon at the gauge bone, each with
            // the same 3 passed to Create_Play.
            PParticlePlayer.Create_Play(resEffect, 3, mTarget.tnShield);
            PParticlePlayer.Create_Play(resIcon, 3, mTarget.boneGauge);
            AddEvent();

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
            // Setting SKILL_STOP before cleanup makes any repeated Stop a no-op.
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
    }

    private void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        // The defense buff registers on this same pipe, so both feed one magic defense total.
        mTarget.unitInfo.AddPipeMDefUpDown_ReCalculate(GetMdef_Down);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    private void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.unitInfo.RevPipeMDefUpDown_ReCalculate(GetMdef_Down);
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
    private void DetachOrther(HeroUnit _target)
    {
        if (_target.skillHolder.HasSkill(ESkill.MDEF_UP))
        {
            // The list is copied because each Detach removes that buff from the holder while the
            // loop runs.
            List<Skill> list = new List<Skill>(_target.skillHolder.GetSkills(ESkill.MDEF_UP));
            for (int index = 0; index < list.Count; index++)
                ((Skill_MdefUp)list[index]).Detach();
         
        }
    }
}
