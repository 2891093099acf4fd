/*
 * Projectile that jumps in one arc to the averaged target-ring position of its first targets. On
 * landing it shakes the camera, plays a sound, fires the skill, releases its tail effect and
 * destroys itself.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SkillBullet_20 : MonoBehaviour
{
    public Transform mTn;
    public InfoSkillAttack mInfoSkillAttack;
    public Vector3 mTargetPosition;

    Sequence mSeq;
    public AnimationCurve mMoveCurve;

    public AudioClip mClipHitGround;
    public Transform effectTail;

    void Awake()
    {
        mTn = transform;
    }

    public void SetSkillInfo(InfoSkillAttack _infoSkillAttack)
    {
        mInfoSkillAttack = _infoSkillAttack;
    }

    void ActiveSkill()
    {
        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }

    public void ShootBullet(List<Unit> _firstTargets)
    {
        mTargetPosition = Unit.AveragePositionForTargetRing(_firstTargets);

        PUtil.KillSeq(ref mSeq);
        // Jump power 5, one jump, one-second duration; mMoveCurve shapes the timing along the arc.
        mSeq = mTn.DOJump(mTargetPosition, 5, 1, 1)
            .SetEase(mMoveCurve)
            .OnComplete(OnFinishFly);
    }

    void OnFinishFly()
    {
        PGameCam.ins.shakeBody.PlayShakeVerticalPower3();
        PSoundManager.ins.PlayOneShot(mClipHitGround);
        ActiveSkill();

        if (effectTail != null)
        {
            effectTail.GetComponent<PParticlePlayer>().Play(0, 3);
            // Unparenting the tail before Destroy lets its particles keep playing for their three
            // seconds after the bullet object is gone.
            effectTail.SetParent(null);
        }

        Destroy(gameObject);
    }
}
