/*
 * Applies a timed magic attack debuff to a hero. Play works out a negative amount from the
 * target's base damage, parents the object to the target and ends any MATK_UP buffs on that
 * target. It then shows effect and icon particles, registers with the target and starts a timer.
 * While registered, the target's stat recalculation reads the amount through GetMatk_UpDown. Stop
 * can come from the timer, from the hero dying, resetting or being resource-killed, or from
 * Detach; it unregisters everything and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 마력 디버프
/// </summary>
public class Skill_MatkDown : Skill
{
    private float mPlayTime;
    public GameObject resEffect;
    public GameObject resIcon;

    /// <summary>
    /// State moves SKILL_NULL to SKILL_PLAY to SKILL_STOP. Play only acts from SKILL_NULL and Stop
    /// only from SKILL_PLAY, so each instance runs once and repeated Stop calls do nothing.
    /// </summary>
    private EAction mState = EAction.SKILL_NULL;

    public override ESkill skillId { get { return ESkill.MATK_DOWN; } }

    private BigInt mMatkUpDown = BigInt.zero;
    private HeroUnit mTarget;

    public BigInt GetMatk_UpDown()
    {
        return mMatkUpDown;
    }

    /// <summary>
    /// 디버프 수치를 계산한다.
    /// </summary>
    public void CalculateMatkDownValue(HeroUnit _onwer, float _skillPersentf)
    {
        // The fraction is scaled to hundredths and truncated, so 0.125 becomes 12. Example: base
        // damage 1000 with 0.5 gives 50, then 1000 * 50 / 10000 = 5, stored as -5.
        int _skillPersent = (int)(_skillPersentf * 100);

        BigInt valueUp =  _onwer.unitInfo.GetBaseDamageBySchool() * _skillPersent / 10000;
        // A zero result still becomes -1, so the debuff always lowers the stat by at least one.
        if (valueUp == 0)
            mMatkUpDown = new BigInt(-1);
        else
            mMatkUpDown = -1 *  valueUp;
    }

    private void SetMatkDownValue(BigInt _value)
    {
        mMatkUpDown = _value;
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

            mTarget = _target;
            mPlayTime = _playTime;
            // The target is passed in as the first argument, so the amount follows the target's
            // own base damage.
            CalculateMatkDownValue(_target, _skillPersentf);
            Attach();
            // Applying this debuff ends every MATK_UP buff on the target, so an up and a down
            // never stand together.
            DetachOthers(_target);

            PParticlePlayer.Create_Play(resEffect, 3, mTarget.boneChest);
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
        // The state changes before cleanup, so a second Stop from the timer, a notice or Detach
        // finds SKILL_STOP and returns.
        if (mState == EAction.SKILL_PLAY)
        {
            mState = EAction.SKILL_STOP;
            RevEvent();
            Destroy(gameObject);
        }
    }

    private void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);
        // The getter method itself is registered, and RevEvent must pass the same method group to
        // remove it.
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
        if (_target.skillHolder.HasSkill(ESkill.MATK_UP))
        {
            // The list is copied because each Detach runs Stop, whose skillHolder.Rev may change
            // the holder's collection while the loop runs.
            List<Skill> list = new List<Skill>(_target.skillHolder.GetSkills(ESkill.MATK_UP));
            for (int index = 0; index < list.Count; index++ )
                ((Skill_MatkUp)list[index]).Detach();
        }
    }
}
