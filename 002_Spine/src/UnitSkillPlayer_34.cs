/*
 * On OnSkillNow and OnSkillEnd, with a target, it plays a start sound and spawns an effect at the
 * casting state's last target-ring point. It then deals damage to all targets and shakes the game
 * camera vertically. CoAction locks animation for the skill animation's length, then unlocks, sets
 * mSafeEnd and switches to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_34 : UnitSkillPlayer
{
    bool mSafeEnd;

    [Header("스킬 시작 이펙트")]
    public AudioClip clipStartEffect;
    public GameObject resStartEffect;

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
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;

        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    /// <summary>
    /// The sound plays without a null check on its clip; only the visual effect is skipped when
    /// resStartEffect is null.
    /// </summary>
    void PlayStartEffect()
    {
        // 사운드
        PSoundManager.ins.PlayOneShot(clipStartEffect);

        // 이펙트
        if (resStartEffect != null)
        {
            GameObject _e = Instantiate(resStartEffect);
            _e.transform.position = unit.fsmSkillCasting.lastTargetRingPoint;
            _e.SetActive(true);
        }
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            PlayStartEffect();
            SkillNow(ESkillShot.ALL);
            // One vertical shake per hit, so a cast that reaches both OnSkillNow and OnSkillEnd
            // shakes twice.
            PGameCam.ins.shakeBody.PlayShakeVerticalPower10();
        }
    }
}
