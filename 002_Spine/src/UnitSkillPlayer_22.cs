/*
 * Deals damage to all targets and spawns an attack particle from both OnSkillNow and OnSkillEnd.
 * During the cast, the DelayActive on particleObject is told to turn on after _delayActive seconds
 * and off after _delayInactive seconds. The unit's animation is locked for the skill animation's
 * length. mSafeEnd tells Stop whether that wait finished. If it did not, the particle is turned
 * off at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_22 : UnitSkillPlayer
{
    public GameObject particleObject;
    public float _delayActive;
    public float _delayInactive;
    /// <summary>
    /// Set false when CoAction starts and true only after its animation wait, so Stop can tell an
    /// interrupted cast from a finished one.
    /// </summary>
    bool mSafeEnd;

    public GameObject atkParticle;
    public float killTime_atkParticle = 3;

    protected override void OnSkillNow()
    {
        base.OnSkillNow();
        SkillNow(ESkillShot.ALL);
        PlayAtkParticle();
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
        SkillNow(ESkillShot.ALL);
        PlayAtkParticle();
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
        // After a finished cast the scheduled deactivation is left to run; only an interrupted
        // cast turns the particle off immediately.
        if (mSafeEnd == false)
        {
            if (particleObject != null)
            {
                particleObject.GetComponent<DelayActive>().InActiveNow();
            }
        }
    }

    IEnumerator CoAction()
    {
        mSafeEnd = false;
        if (particleObject != null)
        {
            // particleObject must carry a DelayActive component, since each call here fetches it
            // with GetComponent.
            particleObject.GetComponent<DelayActive>().Active(_delayActive);
            particleObject.GetComponent<DelayActive>().InActive(_delayInactive);
        }

        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);
        unit.lockAnimation = false;

        mSafeEnd = true;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void PlayAtkParticle()
    {
        if (atkParticle != null && hasTarget)
        {
            GameObject _e = Instantiate(atkParticle);
            // Placed at the plain average position of the first targets. The prefab needs a
            // DelayDestroy, which removes it after killTime_atkParticle seconds (3 by default).
            _e.transform.position = Unit.AveragePosition(GetFirstTargets());
            _e.SetActive(true);
            _e.GetComponent<DelayDestroy>().DelayKill(killTime_atkParticle);
        }
    }
}
