/*
 * Throws an arrow from its current position to the target's hit point on a DOTween jump arc, then
 * damages the target and plays the hit sound. After impact it is destroyed at once or faded out
 * through DelayDestroy, depending on delayDestroy.
 */
using UnityEngine;
using DG.Tweening;

public class BulletArrow : BulletUnit {
    public float flySpeed = 3f;
    public AudioClip clipThrow;
    public AudioClip clipHit;
    public bool isFlexibleCurve;

    [Header("-기본 무기 이미지")]
    public SpriteRenderer spriteWeapon = null;

    /// <summary>
    /// Current jump tween, passed to PUtil.KillSeq before each new shot stores another.
    /// </summary>
    Sequence mSeq;

    public Rotate2Foward mRotate2Foward;

    [Header( "-공격기술에 따라 특정 이펙트가 있다면 게임오브젝트를 넣어주세요" )]
    public GameObject specificParticles;

    [Header( "삭제대기시간" )]
    public GameObject[] inActiveWhenDestroyStart;
    public float delayDestroy = 2f;

    //=================================================.

    public override void ShootBullet() {
        gameObject.SetActive( true );
        PSoundManager.ins.PlayOneShot( clipThrow );

		var hitPoint = target.hitPoint;
		var startPoint = tn.position;
		var bulletPoint = tn.position;

        var rightDist = ( hitPoint - startPoint ).magnitude;

		// Tilts the arrow by 61 degrees on z, with the sign chosen by the owner's facing.
		if ( mOnwerHeroUnit.isRight )
			transform.localRotation = Quaternion.Euler( 0, 0, -61 );
		else
			transform.localRotation = Quaternion.Euler( 0, 0, +61 );


		PUtil.KillSeq( ref mSeq );
        // Fixed arc: jump height 3, with flySpeed used as the duration in seconds.
        if ( !isFlexibleCurve ) {
            mSeq = mTn.DOJump( hitPoint, 3f, 1, flySpeed )
                        .SetEase( Ease.Linear )
                        .OnComplete( OnFinishFly );
        }
        else {
            // Flexible arc scales with distance: height is dist - 5 clamped to 1..3 and duration
            // is dist / 10, so dist 20 gives height 3 over 2 s and dist 5 gives height 1 over 0.5
            // s.
            float dist = Vector3.Distance( mTn.position, hitPoint );
            mSeq = mTn.DOJump( hitPoint, Mathf.Clamp( dist - 5 , 1, 3f ), 1, dist / 10f)
                        .SetEase( Ease.Linear )
                        .OnComplete( OnFinishFly );
        }

        // Mirrors the weapon sprite when the owner's scale x is negative.
        if(spriteWeapon != null) {
            if (mOnwerHeroUnit.directionByScaleX < 0f)
            {
                spriteWeapon.flipX = true;
            }
            else
            {
                spriteWeapon.flipX = false;
            }
        }


        RotateObject _ro = GetComponent<RotateObject>();
        if( _ro != null ) {
            _ro.SetDirectionByHeroScaleX(mOnwerHeroUnit.directionByScaleX);
        }

        // 발사체 회전 value(도트 고정 회전).
        if( mRotate2Foward != null ) {
            mRotate2Foward.Play();
        }
    }


    void OnFinishFly() {
        if ( target != null ) {
            if( specificParticles == null ) {
                target.Damaged( ref mDamage );
            }
            else {
                // When a specific effect is assigned, it is handed to Damaged along with the
                // damage.
                target.Damaged( ref mDamage, true, specificParticles );
            }
        }
        PSoundManager.ins.PlayOneShot( clipHit );

        if( delayDestroy > 0f ) {
            DelayDestroy();
        }
        else {

            Destroy( gameObject );
        }
    }


    void DelayDestroy() {
        for( int i = 0; i < inActiveWhenDestroyStart.Length; i ++ ) {
            inActiveWhenDestroyStart[ i ].SetActive( false );
        }
        PUtil.OffAllEmission( this.transform );
        gameObject.AddComponent<DelayDestroy>().DelayKill( delayDestroy );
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
