/*
 * Locks a hero's skills for a fixed time. Play destroys the new instance when the target already
 * carries ELECTRIC_SHOCK. Otherwise it parents to the target's shield transform, registers with
 * the skill holder and the notices, and locks skills with itself as the key. It also cuts off any
 * skill in progress by moving the hero to HERO_THINK. Stop releases that lock and unregisters
 * before destroying the object.
 */
using UnityEngine;
using System.Collections;


public class Skill_ElectricShock : Skill
{
    public override ESkill skillId { get { return ESkill.ELECTRIC_SHOCK; } }

    private HeroUnit                mTarget;
    private float                   mPlayTime;

    private EAction                 mState = EAction.SKILL_NULL;

    public override void Detach()
    {
        Stop();
    }

    public void                 Play (HeroUnit _onwer, int _effectPersent, int _playTime, HeroUnit _target)
    {
        if (mState == EAction.SKILL_NULL)
        {
            // An existing shock is neither refreshed nor stacked; the new instance is simply
            // destroyed.
            if (_target.skillHolder.HasSkill(skillId) == false)
            {
                mState                      = EAction.SKILL_PLAY;
                mTarget                     = _target;
                mPlayTime                   = _playTime;
                Attach();
                AddEvent();
                mTarget.lockSkill_bySkill.LockBy(this);

                if (_target.isSkillProcess) // 스킬 중이었다면?
                {
                    _target.mainFSM.In(EState.HERO_THINK, null);
                }

               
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
            // UnLockBy gets the same instance that was passed to LockBy, so only this effect's
            // lock is released.
            mTarget.lockSkill_bySkill.UnLockBy(this);

            RevEvent();

            Destroy(gameObject);


           
        }
    }
    void AddEvent()
    {
        mTarget.skillHolder.Add(skillId, this);            
        mTarget.actionNotice.Add(OnHeroNotice);
    }

    void RevEvent()
    {
        
        mTarget.skillHolder.Rev(skillId, this);
       
        mTarget.actionNotice.Rev(OnHeroNotice);
    }

    void OnHeroNotice(EAction _eAction, object _o)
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
        transform.SetParent(mTarget.tnShield);
        transform.localPosition = Vector3.zero;
    }

   
}
