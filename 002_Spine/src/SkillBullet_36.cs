/*
 * Bullet driven by three Spine animations. Ready plays the first; ShootBullet plays the second
 * while the bullet moves to the targets' average position. Arrival plays the third, shakes the
 * camera, plays a sound and fires the skill. The bullet then lives for the current animation's
 * length before destroying itself.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 코멧 쏘기
/// </summary>
public class SkillBullet_36 : MonoBehaviour
{
    public Transform mTn;
    public InfoSkillAttack mInfoSkillAttack;
    public Vector3 mTargetPosition;

    Tweener mSeq;

    [Header("직접입력")]
    public AnimationCurve mMoveCurve;

    public AudioClip mClipHitGround;

    public PSpine2D mSpine2D;

    void Awake()
    {
        mTn = transform;
    }

    public void SetSkillInfo(InfoSkillAttack _infoSkillAttack)
    {
        mInfoSkillAttack = _infoSkillAttack;
    }

    public void Ready()
    {
        mSpine2D.Play("Skill_effect_01");
    }

    public void ShootBullet(List<Unit> _firstTargets)
    {
        mTargetPosition = Unit.AveragePosition(_firstTargets);

        PUtil.KillTween(ref mSeq);
        // Speed-based at 20 units per second, so flight time grows with distance, and mMoveCurve
        // shapes the easing.
        mSeq = mTn.DOMove(mTargetPosition, 20)
            .SetEase(mMoveCurve).SetSpeedBased()
            .OnComplete(OnFinishFly);

        mSpine2D.Play("Skill_effect_02");
    }

    void OnFinishFly()
    {
        mSpine2D.Play("Skill_effect_03");
        PGameCam.ins.shakeBody.PlayShakeVerticalPower5();
        PSoundManager.ins.PlayOneShot(mClipHitGround);
        ActiveSkill();

        StartCoroutine(DealyKill(mSpine2D.GetCurrentAnimationTime()));
    }



    IEnumerator DealyKill(float _dealyTime)
    {
        yield return new WaitForSeconds(_dealyTime);
        Destroy(gameObject);
    }

    void ActiveSkill()
    {
        // Here the skill fires only when the attack info has a positive selectedHerosCount.
        if (mInfoSkillAttack.hasTarget)
            IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }
}
