/*
 * Stun that locks a target hero's actions for a set time. Play either attaches to a live,
 * targetable hero that has no stun yet, or destroys itself. Attaching locks the hero's FSM, plays
 * the stun animation, and registers with the hero's skill lock, action notices and skill holder.
 * Stop undoes those registrations once, whether called by the timer, a hero event or Detach.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 행동 멈추게
/// </summary>
public class Skill_Stun : Skill
{
    public HeroUnit mTargetHero;
    public float mSkillTime;
    public EAction mState = EAction.SKILL_NULL;
    public GameObject mStunEffect;

    public override ESkill skillId => ESkill.STUN;

    public void Play(HeroUnit _onwer, int _skillTime, HeroUnit _targetHero)
    {
        mTargetHero = _targetHero;

        //대상이 FSM을 사용하고 죽지 않았따
        if (_targetHero.isLive_canTarget)
        {
            //이미 스턴 스킬을 가지고 있다
            if (_targetHero.skillHolder.HasSkill(skillId))
            {
                // A second stun on the same hero is dropped: mState is still SKILL_NULL, so Stop
                // only destroys this object and the existing stun's time is not extended.
                Stop();
            }
            else
            {
                mTargetHero = _targetHero;
                mState = EAction.SKILL_PLAY;

                transform.SetParent(mTargetHero.tn);
                transform.localPosition = Vector3.zero;

                _targetHero.mainFSM.In(EState.HERO_LOCK_ACTION, _skillTime);

                _targetHero.unitAnimator.AnimStun();
                Attach();

                mTargetHero.lockSkill_bySkill.LockBy(this);
                mTargetHero.actionNotice.Add(ChangedHeroState);
                mTargetHero.skillHolder.Add(skillId, this);

                mSkillTime = _skillTime;

                StartCoroutine(PlayRoutine());
            }
        }
        else
        {
            Stop();
        }
    }

    void Attach()
    {
        transform.SetParent(mTargetHero.boneHeadTop);
        transform.localPosition = Const.PLAYER_FRONT;
    }

    public override void Detach()
    {
        Stop();
    }

    void ChangedHeroState(EAction _gameEvent, object _object)
    {
        if (_gameEvent == EAction.HERO_DO_IDLE
        ||  _gameEvent == EAction.HERO_RESOURCE_KILL)
        {
            Stop();
        }
        else if (_gameEvent == EAction.DETACH_SKILL_HERO_ACTION_LOCK)
        {
            Stop();
        }
    }

    IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(mSkillTime);
        Stop();

        // The FSM goes back to HERO_THINK only after the full duration and only for a living hero;
        // an early Stop leaves the FSM untouched.
        if (mTargetHero.isLive1)
            mTargetHero.mainFSM.In(EState.HERO_THINK, null);
    }

    public override void Stop()
    {
        StopAllCoroutines();

        // After the first Stop the state is SKILL_STOP, so a repeated Stop neither unregisters nor
        // destroys a second time.
        if (mState == EAction.SKILL_PLAY)
        {
            mState = EAction.SKILL_STOP;

            mTargetHero.lockSkill_bySkill.UnLockBy(this);
            mTargetHero.actionNotice.Rev(ChangedHeroState);
            mTargetHero.skillHolder.Rev(skillId, this);

            Destroy(gameObject);
        }
        else if (mState == EAction.SKILL_NULL)
        {
            Destroy(gameObject);
        }
    }
}
