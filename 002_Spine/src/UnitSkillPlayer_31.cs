/*
 * On OnSkillNow and OnSkillEnd, with a target, it plays a hit sound and spawns a hit effect at the
 * casting state's last effect point. It then deals damage to all targets. CoAction locks animation
 * for the skill animation's length, then unlocks and switches to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_31 : UnitSkillPlayer
{
    bool mSafeEnd;

    [Header("직접링크")]
    public AudioClip clipHitEffect;
    public GameObject resHitEffect;

    public override void Init()
    {
        base.Init();
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            // 사운드
            PSoundManager.ins.PlayOneShot(clipHitEffect);

            // 이펙트
            GameObject _e = Instantiate(resHitEffect);
            // The effect is placed at the point stored by the unit's skill-casting state, not at
            // the targets' position.
            _e.transform.position = unit.fsmSkillCasting.lastCastingEffectPoint;
            _e.SetActive(true);

            SkillNow(ESkillShot.ALL);
        }
    }

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        ShootNow();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        ShootNow();
        // Cleared here as well, because Stop's StopAllCoroutines can end CoAction before it
        // unlocks.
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

        unit.mainFSM.In(EState.HERO_THINK);
    }
}
