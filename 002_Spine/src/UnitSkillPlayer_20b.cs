/*
 * Casts a SkillBullet with an optional delayed action effect and a target ring. CoAction shows the
 * ring through targetRingPlayer, starts CoActionEffect, locks animation for the skill animation's
 * length, then unlocks, sets mSafeEnd and switches to HERO_THINK. ShootNow launches the bullet
 * when a target exists and then clears the ring. Stop and OnDestroy also clear the ring, so it
 * ends whether the cast fires, is stopped or its object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_20b : UnitSkillPlayer
{
    public bool mSafeEnd;

    public SkillBullet resSkillBullet;

    [Header("액션 이펙트")]
    public GameObject resActionEffect;
    /// <summary>
    /// The most recent action effect; Stop destroys it if it is still present.
    /// </summary>
    private GameObject mActionEffectHolder;
    public float actionEffectDelay = 0;    // 이펙트 딜레이. 정의한 시간 이후에 출력.
    public bool actionEffectHold = false;  // 액션 이펙트 홀드.
    public EEffectPositionType actionEffectPositionType= EEffectPositionType.UNIT; // 이펙트 위치..

    [Header("-타겟링")]
    public TargetRingPlayer targetRingPlayer;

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
        StopTargetRing();
        if (mActionEffectHolder != null)
        {
            Destroy(mActionEffectHolder);
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;

        // The ring is shown first, before the action effect and animation start.
        PlayTargetRing();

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

            // With actionEffectHold the effect is parented to this object, so after this placement
            // it moves with the skill player.
            mActionEffectHolder.transform.position = GetPosition(unit, actionEffectPositionType);
            mActionEffectHolder.SetActive(true);
        }
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            GameObject _bullet = Instantiate(resSkillBullet.gameObject);
            SkillBullet _effect = _bullet.GetComponent<SkillBullet>();
            _effect.SetOnwer(unit);
            _effect.SetSkillInfo(GetInfoSkillAttack());
            _effect.SetTarget(GetFirstTargets());
            _effect.Play();
        }

        // Runs outside the target check, so the ring is cleared on every ShootNow even when
        // nothing is fired.
        StopTargetRing();
    }

    void PlayTargetRing()
    {
        if (targetRingPlayer != null)
        {
            targetRingPlayer.PlayTargetRing(unit);
        }
    }

    /// <summary>
    /// Clears the ring when this object is destroyed without Stop having run.
    /// </summary>
    private void OnDestroy()
    {
        StopTargetRing();
    }

    void StopTargetRing()
    {
        if (targetRingPlayer != null)
        {
            targetRingPlayer.StopTargetRingEffect(0);
        }
    }
}
