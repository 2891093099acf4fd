/*
 * Runs one projectile skill from launch to hit. Play may spawn a target ring at the targets'
 * average ring position and places the bullet at its start point. It then jumps or moves the
 * bullet to the hit point, waits in place, or finishes at once. OnFinishFly fires the skill, hides
 * the listed children, spawns the hit effect, stops emission and schedules destruction of the ring
 * and the bullet. Play kills both tween fields first so an older tween cannot call OnFinishFly
 * again.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 애정이 넘치는 바다생명체
/// 발사 ~ 하단 히트
/// </summary>
public class SkillBullet_21 : SkillBullet
{
    public Rotate2Foward rotate2Forward;

    public AudioClip clipStart;
    public AudioClip clipAffect;

    public GameObject mResHitEffect;

    [Header("시작 위치")]
    public EEffectPositionType startPositionType = EEffectPositionType.HAND;


    [Header("타겟링")]
    public GameObject mResTargetRingEffect;
    GameObject mTargetRingHolder;


    public bool moveWithJump = true;
    public bool moveEffect = true;
    public float effectTime = 0.8f;
    public float startRotation = -50;

    [Header("히트 이펙트")]
    public EEffectPositionType hitPositionType = EEffectPositionType.ENEMY_BOTTOM;

    public GameObject[] mInActiveWhenHit;

    Sequence mSeq;
    Tweener mTwn;

    public override void Play()
    {
        PUtil.KillSeq(ref mSeq);
        PUtil.KillTween(ref mTwn);


        if (mResTargetRingEffect != null)
        {
            mTargetRingHolder = Instantiate(mResTargetRingEffect);
            mTargetRingHolder.transform.position = Unit.AveragePositionForTargetRing(mTargets);
            mTargetRingHolder.SetActive(true);
        }

        transform.position = (UnitSkillCasting_A.GetPosition(mOnwer, mTargets, startPositionType));

        if (rotate2Forward != null)
        {
            rotate2Forward.Play(startRotation);
        }

        gameObject.SetActive(true);

        if (clipStart != null)
        {
            PSoundManager.ins.PlayOneShot(clipStart);
        }

        if (moveEffect)
        {
            var target = UnitSkillCasting_A.GetPosition(mOnwer, mTargets, hitPositionType);

            // With no flight time, the bullet snaps to the target and finishes inside this same
            // call without any tween.
            if (effectTime == 0)
            {
                transform.position = target;
                OnFinishFly();
            }
            else
            {
                if (moveWithJump)//점프해서 날아간다
                {
                    mSeq = DOTween.Sequence();
                    mSeq = transform.DOJump(target, 2, 1, effectTime).SetEase(Ease.Linear);
                    mSeq.OnComplete(OnFinishFly);
                }
                else //그냥 날아간다
                {
                    mTwn = transform.DOMove(target, effectTime).SetEase(Ease.Linear).SetSpeedBased().OnComplete(OnFinishFly);
                }
            }
        }
        else
        {
            // When moveEffect is off, the bullet stays where it started and the sequence only
            // waits, so the hit lands effectTime seconds after Play.
            mSeq = DOTween.Sequence();
            mSeq.AppendInterval(effectTime);
            mSeq.OnComplete(OnFinishFly);
        }
    }

    void OnFinishFly()
    {
        // The affect sound needs a living owner, but the skill itself fires even when the owner is
        // null or dead.
        if (mOnwer != null && !mOnwer.isDead)
        {
            PSoundManager.ins.PlayOneShot(clipAffect);
        }

        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);

        foreach (var item in mInActiveWhenHit)
        {
            item.SetActive(false);
        }

        if (mOnwer != null && mOnwer.isLive1)
        {
            var effect = Instantiate(mResHitEffect);
            effect.transform.position = UnitSkillCasting_A.GetPosition(mOnwer, mTargets, hitPositionType);

            // The X scale takes the owner's directionByScaleX, so the hit effect is mirrored
            // horizontally with the hero.
            effect.transform.localScale = new Vector3(mOnwer.directionByScaleX, 1, 1);
            effect.SetActive(true);
        }

        PUtil.OffAllEmission(transform);

        if (mTargetRingHolder != null)
        {
            PUtil.OffAllEmission(mTargetRingHolder.transform);
            // The ring gets two seconds to fade, and the field is cleared so a later Play spawns a
            // fresh ring.
            mTargetRingHolder.AddComponent<DelayDestroy>().DelayKill(2);
            mTargetRingHolder = null;
        }

        //잔재가 사라지기전에 지우기
        gameObject.AddComponent<DelayDestroy>().DelayKill(3);
    }
}
