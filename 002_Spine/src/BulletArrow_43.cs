/*
 * Moves a projectile in a straight line to the target's hit point at constant speed, spawning an
 * optional creation effect at launch, then damages the target and removes itself as BulletArrow
 * does.
 */
using UnityEngine;
using DG.Tweening;

public class BulletArrow_43 : BulletUnit {
    public float flySpeed = 3f;
    public AudioClip clipThrow;
    public AudioClip clipHit;
    public AnimationCurve curveX;
    
    private Tweener mSeq;

    public Rotate2Foward mRotate2Foward;

    [Header("삭제대기시간")]
    public GameObject[] inActiveWhenDestroyStart;
    public float delayDestroy = 2f;

    [Header("생성 이펙트.")]
    public GameObject resCreateEffect;

    //=================================================.

    public override void ShootBullet()
    {
        gameObject.SetActive(true);
        PSoundManager.ins.PlayOneShot(clipThrow);

        var hitPoint = target.hitPoint;
        var startPoint = tn.position;
        var bulletPoint = tn.position;

        var rightDist = (hitPoint - startPoint).magnitude;

        // Tilts by 61 degrees on z, with the sign chosen by the owner's facing.
        if (mOnwerHeroUnit.isRight)
            transform.localRotation = Quaternion.Euler(0, 0, -61);
        else
            transform.localRotation = Quaternion.Euler(0, 0, +61);

        PlayCreateEffect();


        // SetSpeedBased makes flySpeed units per second rather than a duration: a 12-unit flight
        // at flySpeed 3 lasts 4 seconds.
        mSeq = mTn.DOMove(hitPoint, flySpeed)
            .SetEase(Ease.Linear)
            .SetSpeedBased(true)
            .OnComplete(OnFinishFly);

        // 발사체 회전 value(도트 고정 회전).
        if (mRotate2Foward != null)
        {
            mRotate2Foward.Play();
        }
    }


    void OnFinishFly()
    {
        if (target != null)
        {
            target.Damaged(ref mDamage);
        }
        PSoundManager.ins.PlayOneShot(clipHit);

        if (delayDestroy > 0f)
        {
            DelayDestroy();
        }
        else
        {

            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Switches off the listed objects and all emission, then lets an added DelayDestroy component
    /// remove the bullet after delayDestroy seconds.
    /// </summary>
    void DelayDestroy()
    {
        for (int i = 0; i < inActiveWhenDestroyStart.Length; i++)
        {
            inActiveWhenDestroyStart[i].SetActive(false);
        }
        PUtil.OffAllEmission(this.transform);
        gameObject.AddComponent<DelayDestroy>().DelayKill(delayDestroy);
    }


    //================================================.
    // free function(custom).
    //================================================.

    public override Vector3 hitPoint
    {
        get
        {
            return tn.position;
        }
    }

    /// <summary>
    /// The effect is instantiated unparented at the bullet's position, so it stays where it spawned
    /// while the bullet moves on.
    /// </summary>
    void PlayCreateEffect()
    {
        if (resCreateEffect)
        {
            var eft = GameObject.Instantiate(resCreateEffect);
            eft.transform.position = transform.position;
            eft.SetActive(true);
        }
    }
}
