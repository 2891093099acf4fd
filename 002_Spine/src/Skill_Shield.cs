/*
 * Puts a damage-absorbing shield on a hero for a set time. Play sizes the shield from a hero's
 * base HP, becomes a child of the target and adds DmgPreProcess to the target's damage pipeline.
 * It also makes the particle follow the target's shield point. Incoming damage is taken from the
 * shield first, and the shield ends when it is used up or the timer runs out. It also ends on
 * death, reset, resource kill or Detach. Stop removes the pipe entry, stops the particle following
 * and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Skill_Shield : Skill
{

    public override ESkill skillId { get { return ESkill.SHIELD; } }
   
    public BigInt mShieldHP;
    private HeroUnit mTarget;
    private float mPlayTime;
    public GameObject particlePlayer;

    private EAction mState = EAction.SKILL_NULL;

    /// <summary>
    /// 방어막 수치를 계산해준다.
    /// </summary>
    private void CalculateShieldValue(float _skillPersentf, HeroUnit _target)
    {
        int _skillPersent = (int)(_skillPersentf * 100);

        // Example: baseHp 10000 with 0.3 gives 30, then 10000 * 30 / 10000 = 300 shield points.
        BigInt _shieldValue =  _target.unitHP.baseHp * _skillPersent / 10000;
        mShieldHP = _shieldValue;
    }

    /// <summary>
    /// 영웅에게 재생한다.
    /// </summary>
    public void Play(HeroUnit _onwer, float _skillPersentf, int _dmgUpTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            if (_target.isLive_canTarget)
            {
                mState = EAction.SKILL_PLAY;
                // The caster is passed here, so the shield size follows the caster's base HP, not
                // the target's.
                CalculateShieldValue(_skillPersentf, _onwer);
                mTarget = _target;
                mPlayTime = _dmgUpTime;
                Attach();
                AddEvent();
                AttachParticle();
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
            RevEvent();
            DetachParticle();
            Destroy(gameObject);
        }
    }

    private void AttachParticle()
    {
        // The particle is not parented to the target. It tracks the shield transform through
        // FollowTarget until DetachParticle calls FollowStop.
        FollowTarget follow =  particlePlayer.gameObject.GetComponent<FollowTarget>();
        follow.FollowNow(mTarget.tnShield);
    }

    private void DetachParticle()
    {
        FollowTarget follow = particlePlayer.gameObject.GetComponent<FollowTarget>();
        follow.FollowStop();
    }

    private void Attach()
    {
        mTarget.SetChild(transform);
    }
    private void DmgPreProcess(ref DamageInfo _dmgInfo)
    {
        if (mState == EAction.SKILL_PLAY)
        {
            // The flag is set on every hit this shield sees, even one that breaks it.
            _dmgInfo.isReduceByShield = true;
            // With 300 shield, a 500 hit passes 200 through and breaks the shield. A 200 hit is
            // fully absorbed and leaves 100. A 300 hit is absorbed and leaves 0, which the check
            // below treats as broken.
            if (_dmgInfo.damage > mShieldHP)
            {
                _dmgInfo.damage -= mShieldHP;
                mShieldHP = 0;
                Stop();
            }
            else
            {
                mShieldHP -= _dmgInfo.damage;
                _dmgInfo.damage = 0;
                if (mShieldHP <= 0)
                {
                    Stop();
                }
            }
        }
    }

    private void AddEvent()
    {
        // The pipe entry is added before the holder and notices and removed in the same order in
        // RevEvent.
        mTarget.AddPipeDmgPreProcess(DmgPreProcess);
        mTarget.skillHolder.Add(skillId,this);
        mTarget.actionNotice.Add(OnHeroNotice);
    }
    private void RevEvent()
    {
        mTarget.RevPipeDmgPreProcess(DmgPreProcess);
        mTarget.skillHolder.Rev(skillId, this);
        mTarget.actionNotice.Rev(OnHeroNotice);
    }

    public override void Detach()
    {
        Stop();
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

}
