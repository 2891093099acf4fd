/*
 * Direct-hit skill with two effect stages. When the cast starts, CoAction plays the
 * skill-motion-start sound and effect right after the skill animation begins. Each ShootNow, from
 * OnSkillNow and OnSkillEnd, can re-pick targets first. With a target, it then plays the start
 * sound and effect and deals damage to all targets. Both effects are placed by
 * UnitSkillCasting_A.GetPosition for their EEffectPositionType, and they can follow a transform
 * chosen by the same type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_48 : UnitSkillPlayer
{
    /// <summary>
    /// When set, ShootNow calls SetSkillTarget before the target check, so each hit uses freshly
    /// chosen targets.
    /// </summary>
    public bool retarget;
    bool mSafeEnd;

    [Header("스킬 모션 시작 이펙트")]
    public EEffectPositionType posSkillMotionStartEffect = EEffectPositionType.HAND;
    /// <summary>
    /// Makes the skill-motion effect follow the transform for posSkillMotionStartEffect instead of
    /// staying where it spawned.
    /// </summary>
    public bool skillMotionStart_followTarget;
    public AudioClip clipSkillMotionStart;
    public GameObject resSkillMostionStart;

    [Header("공격 시작 이펙트")]
    public EEffectPositionType posStartEffect = EEffectPositionType.HAND;
    public bool followTarget;
    public AudioClip clipStartEffect;
    public GameObject resStartEffect;
    /// <summary>
    /// World offset added only to the start effect's position: (0, 0.5, 0) places it half a unit
    /// above the point chosen by posStartEffect.
    /// </summary>
    public Vector3 startEffectOffset;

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
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;
        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();

        // Called after the animation starts and its length is read, but before the wait, so the
        // effect begins together with the skill animation.
        PlaySkillMotionStartEffect();

        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;
        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void PlaySkillMotionStartEffect()
    {
        if (clipSkillMotionStart != null)
        {
            PSoundManager.ins.PlayOneShot(clipSkillMotionStart);
        }

        if (resSkillMostionStart != null)
        {
            GameObject _effectAuto = Instantiate(resSkillMostionStart);
            _effectAuto.transform.position = UnitSkillCasting_A.GetPosition(unit, GetFirstTargets(), posSkillMotionStartEffect);
            // Uses a FollowTarget already on the prefab or adds one. Following starts only if
            // GetTransform returns a transform; otherwise the effect stays at the position set
            // above.
            if (skillMotionStart_followTarget)
            {
                Transform _followTn = UnitSkillCasting_A.GetTransform(unit, posSkillMotionStartEffect);
                FollowTarget _followTarget = _effectAuto.GetComponent<FollowTarget>();
                if (_followTarget == null)
                {
                    _followTarget = _effectAuto.gameObject.AddComponent<FollowTarget>();
                }

                if (_followTn != null)
                    _followTarget.FollowNow(_followTn);
            }
            // Activated after its position and follow target are set.
            _effectAuto.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the skill-motion sound, this clip is played without a null check.
    /// </summary>
    void PlayStartEffect()
    {
        // 사운드
        PSoundManager.ins.PlayOneShot(clipStartEffect);

        // 이펙트
        if (resStartEffect != null)
        {
            GameObject _effectAuto = Instantiate(resStartEffect);
            // The offset is added after GetPosition, so it shifts the effect whatever position
            // type is chosen.
            _effectAuto.transform.position = UnitSkillCasting_A.GetPosition(unit, GetFirstTargets(), posStartEffect) + startEffectOffset;
            if (followTarget)
            {
                Transform _followTn = UnitSkillCasting_A.GetTransform(unit, posStartEffect);
                FollowTarget _followTarget = _effectAuto.GetComponent<FollowTarget>();
                if (_followTarget == null)
                {
                    _followTarget = _effectAuto.gameObject.AddComponent<FollowTarget>();
                }

                if (_followTn != null)
                    _followTarget.FollowNow(_followTn);
            }
            _effectAuto.SetActive(true);
        }
    }

    void ShootNow()
    {
        // Retargeting must come before the hasTarget check, so an empty new target set skips the
        // effect and damage.
        if (retarget)
        {
            SetSkillTarget();
        }

        if (hasTarget)
        {
            PlayStartEffect();
            SkillNow(ESkillShot.ALL);
        }
    }
}
