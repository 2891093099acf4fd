/*
 * Silences a hero for a set time by locking its skill use. Play refuses a target that is already
 * silenced, parents to the hero root, registers with the holder and notices, and spawns the
 * effect. It then locks skills keyed by this instance and interrupts a skill in progress. After
 * the timer, or on death, reset, resource kill or Detach, Stop unlocks, lets the effect fade out
 * and unregisters. It then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 지식 0. 마비술스킬
/// </summary>
public class Skill_Silence : Skill
{
    public override ESkill skillId { get { return ESkill.SILENCE; } }

    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject mResEffect;
    public GameObject mEffectHodler;

    private EAction mState = EAction.SKILL_NULL;

    /// <summary>
    /// 마비 스킬을 영웅에게 재생한다.
    /// </summary>
    public void Play(HeroUnit _onwer, int _effectPersent, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            // Silence does not stack. A second one on the same target is destroyed and the first
            // keeps its timer.
            if (!_target.skillHolder.HasSkill(skillId))
            {
                mState = EAction.SKILL_PLAY;
                mTarget = _target;
                mPlayTime = _playTime;
                Attach();
                AddEvent();
                AttachEffect();
                // The lock is keyed by this instance, so Stop must call UnLockBy with the same
                // object.
                mTarget.lockSkill_bySkill.LockBy(this);
                // A hero already casting is forced into HERO_THINK, which breaks off the skill the
                // lock would not stop.
                if (_target.isSkillProcess)
                    _target.mainFSM.In(EState.HERO_THINK, null);
                mState = EAction.SKILL_PLAY;
                StartCoroutine(PlayRoutine());
            }
            else
            {
                Destroy(gameObject);
            }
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
            mState = EAction.SKILL_STOP;
            // The lock is released first, before the effect and events are removed.
            mTarget.lockSkill_bySkill.UnLockBy(this);
            DetachEffect();
            RevEvent();
            Destroy(gameObject);
        }
    }

    public override void Detach()
    {
        Stop();
    }

    private void AddEvent()
    {
        mTarget.skillHolder.Add(skillId,this);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    private void RevEvent()
    {
        mTarget.skillHolder.Rev(skillId, this); 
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
        transform.SetParent(mTarget.tn);
        transform.localPosition = Vector3.zero;
    }

    private void AttachEffect()
    {
        // The effect copy is made under this object, so it sits at the target's root position.
        mEffectHodler = Instantiate(mResEffect, transform);
        mEffectHodler.SetActive(true);
    }
    private void DetachEffect()
    {
        // The effect is unparented before this object is destroyed, so it outlives it. Its
        // particles stop emitting and DelayDestroy removes it later.
        mEffectHodler.transform.SetParent(null);
        mEffectHodler.AddComponent<DelayDestroy>().DelayKill(3);
        ParticleSystem[] psAll  = mEffectHodler.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in psAll)
        {
            p.Stop();
        }
    }
}
