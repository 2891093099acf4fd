/*
 * Throws a spear along a parabola built from separate X, Z and Y tweens in one DOTween sequence,
 * then damages the target and destroys itself when the whole sequence completes.
 */
using UnityEngine;
using DG.Tweening;

public class BulletSpear : BulletUnit {
    public AudioClip clipThrow;
    public AudioClip clipHit;
    public AnimationCurve curveX;
    public AnimationCurve curveYup;
    public AnimationCurve curveYdown;

    Sequence mSeq;

    public Rotate2Foward mRotate2Foward;

    //=================================================.



    public override void ShootBullet() {
        gameObject.SetActive( true );
        PSoundManager.ins.PlayOneShot( clipThrow );

        PUtil.KillSeq(ref mSeq);
        
        var hitPoint = CalTargetHitPoint();
        var startPoint = tn.position;

        //highest point.
        var dis = (hitPoint - startPoint).sqrMagnitude / 40f;

        // Flight time is a third of that, clamped to 0.2..1.5 s, so the 10-unit case takes about
        // 0.83 s.
        float tRange = Mathf.Clamp( dis / 3, 0.2f, 1.5f );

        mSeq = DOTween.Sequence()
            .OnComplete( OnFinishFly );

        mSeq.Append( tn.DOMoveX( hitPoint.x, tRange ).SetRelative(false).SetEase(curveX) );
        mSeq.Insert( 0, tn.DOMoveZ( hitPoint.z, tRange ).SetRelative(false).SetEase(curveX) );
        // Y rises to the apex over the first half and falls to hit height over the second half,
        // while X and Z run for the whole duration.
        mSeq.Insert( 0, tn.DOMoveY( hitPoint.y + dis, tRange * 0.5f ).SetRelative(false).SetEase(curveYup) );
        mSeq.Insert( tRange * 0.5f, tn.DOMoveY( hitPoint.y, tRange * 0.5f ).SetRelative(false).SetEase(curveYdown) );

        mRotate2Foward.Play();
    }


    void OnFinishFly() {
        if ( target != null ) {
            target.Damaged( ref mDamage );
        }
        PSoundManager.ins.PlayOneShot( clipHit );
        Destroy( gameObject );
    }


    //================================================.
    // free function(custom).
    //================================================.

    public override Vector3 hitPoint {
        get {
            return tn.position;
        }
    }
}
