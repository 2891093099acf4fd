/*
 * Launches a SkillBullet at the targets and can show an action effect during the cast. CoAction
 * clears mSafeEnd and starts CoActionEffect alongside itself. It then locks animation for the
 * skill animation's length, unlocks, sets mSafeEnd and switches to HERO_THINK. CoActionEffect
 * waits actionEffectDelay seconds when that is positive, then spawns the effect and places it by
 * actionEffectPositionType. Stop halts both coroutines and destroys the spawned effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_20a : UnitSkillPlayer
{
    public bool mSafeEnd;

    public SkillBullet resSkillBullet;

    [Header("액션 이펙트")]
    public GameObject resActionEffect;
    /// <summary>
    /// Holds the action effect from the latest CoActionEffect so Stop can destroy it; null until
    /// one is spawned.
    /// </summary>
    private GameObject mActionEffectHolder;
    public float actionEffectDelay = 0;    // 이펙트 딜레이. 정의한 시간 이후에 출력.
    public bool actionEffectHold = false;  // 액션 이펙트 홀드.
    public EEffectPositionType actionEffectPositionType= EEffectPositionType.UNIT; // 이펙트 위치..

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        ShootNow();
        unit.lockAnimation = false;
    }

    public override void Play()
    {
        base.Play();
        StartCoroutine(CoAction());
    }

    public override void Stop()
    {
        base.Stop();
        StopAllCoroutines();
        if (mActionEffectHolder != null)
        {
            Destroy(mActionEffectHolder);
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;

        // Running the effect as its own coroutine lets its delay overlap the animation wait: with
        // a delay of 0.3 and an animation of 1.2 seconds, the effect appears at 0.3 s and
        // HERO_THINK follows at 1.2 s.
        StartCoroutine(CoActionEffect());

        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();       
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;

        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    IEnumerator CoActionEffect()
    {
        if( actionEffectDelay > 0 )
        {
            yield return new WaitForSeconds(actionEffectDelay);
        }
        
        if (resActionEffect != null)
        {
            if( actionEffectHold )
                mActionEffectHolder = Instantiate(resActionEffect, transform);
            else
                mActionEffectHolder = Instantiate(resActionEffect);

            // The world position is set even when the effect is parented, so a held effect starts
            // at the chosen point and then moves with this object.
            mActionEffectHolder.transform.position = GetPosition(unit, actionEffectPositionType);
            mActionEffectHolder.SetActive(true);
        }
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            // Owner, skill info and targets are all given to the bullet before Play starts it.
            GameObject _bullet = Instantiate(resSkillBullet.gameObject);
            SkillBullet _effect = _bullet.GetComponent<SkillBullet>();
            _effect.SetOnwer(unit);
            _effect.SetSkillInfo(GetInfoSkillAttack());
            _effect.SetTarget(GetFirstTargets());
            _effect.Play();
        }
    }
}
