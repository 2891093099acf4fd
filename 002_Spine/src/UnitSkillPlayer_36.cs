/*
 * Two-stage projectile skill driven by Spine animation events. Init subscribes to the unit's Spine
 * AnimationState events. An "effect_now" event spawns a SkillBullet_36 at mTnSkillStartPoint and
 * readies it. Later, ShootNow launches that same bullet at the first targets. CoAction waits the
 * animation length plus one extra second before unlocking and switching to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class UnitSkillPlayer_36 : UnitSkillPlayer
{
    [Header("직접링크")]
    public Transform mTnSkillStartPoint;

    public SkillBullet_36 resSkillBullet_36;
    /// <summary>
    /// The bullet from the latest "effect_now" event. ShootNow needs it set, so the animation must
    /// raise that event before the skill-now or skill-end callbacks.
    /// </summary>
    public SkillBullet_36 mActiveSkillBullet;

    public override void Init()
    {
        base.Init();
        // The handler is added each time Init runs, and every event from the unit's Spine
        // animation state reaches RecieveEvent_EffectNow.
        unit.unitAnimator.spinAnimator.AnimationState.Event += RecieveEvent_EffectNow;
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
        unit.lockAnimation = true;
        unit.unitAnimator.AnimSkill();
        float _fullTime = unit.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);

        // Extra hold after the animation: a 1.5 second animation keeps the lock until 2.5 seconds.
        yield return new WaitForSeconds(1f);

        unit.lockAnimation = false;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void RecieveEvent_EffectNow(TrackEntry _trackEntry, Spine.Event _e)
    {
        // Only the event named "effect_now" acts; all other Spine events are ignored.
        if (_e.Data.Name == "effect_now")
        {
            OnEffectNow();
        }
    }

    void OnEffectNow()
    {
        // 투사체...
        mActiveSkillBullet = PUtil.CreateObject<SkillBullet_36>(resSkillBullet_36.gameObject, mTnSkillStartPoint.position);
        // The bullet gets the skill info when it is created and is then readied, but it is not
        // launched until ShootNow.
        mActiveSkillBullet.SetSkillInfo(GetInfoSkillAttack());
        mActiveSkillBullet.Ready();
    }

    void ShootNow()
    {
        if (hasTarget)
        {
            // OnSkillNow and OnSkillEnd both reach this and shoot the same stored bullet instance.
            mActiveSkillBullet.ShootBullet(GetFirstTargets());
        }
    }
}
