/*
 * Base for projectiles: callers fill in target, owner, damage and side through the setters, then
 * call ShootBullet, which each subclass implements.
 */
using UnityEngine;

/// <summary>
/// 공격시도된 유닛의 베이스.
/// </summary>
public abstract class BulletUnit : Unit {
    public EUnitType    mUnitType;

    public Unit         target;                 // 목표.

    protected HeroUnit  mOnwerHeroUnit;         // 주인 유닛.

    protected DamageInfo mDamage;

    public abstract void ShootBullet();         // 공격시도.

    //=================================================.
    // override.
    //=================================================.


    public override void Damaged(ref DamageInfo _damageInfo, bool _playBaseDamagedEffect) {
        // pass.
    }

    protected override void Awake() {
        base.Awake();

        // Caches the transform for the subclasses' tweens and hitPoint.
        tn = transform;
    }

    //=================================================.
    // custom function.
    //=================================================.


    public void SetStartPosition(Vector3 _pos) {
        // This may run before Awake, for example while the object is still inactive, so the
        // transform is cached here too.
        if ( tn == null ) {
            tn = transform;
        }
        tn.position = _pos;
    }

    public void SetDamage( DamageInfo _dmg ) {
        mDamage = _dmg;
    }

    public void SetOnwerUnit(HeroUnit heroUnit) {
        mOnwerHeroUnit = heroUnit;
    }

    public void SetUnitSide(EUnitSide _side) {
        unitSide = _side;
    }

    public void SetTarget( Unit _unit ) {
        target = _unit;
    }

    public void ChangeDirectionByOnwer() {
        if (mOnwerHeroUnit.isRight)
            transform.localRotation = Quaternion.Euler( 0, 0, -90);
        else
            transform.localRotation = Quaternion.Euler( 0, 0, +90);
    }

    /// <summary>
    /// Offsets the target's hit point by -0.1 on z and by a random x spread of up to the owner's
    /// bodySize on either side, so bodySize 0.5 gives x within ±0.5.
    /// </summary>
    public Vector3 CalTargetHitPoint() {
        var hitPoint = target.hitPoint;

        hitPoint.z -= 0.1f;
        float mod = mOnwerHeroUnit.bodySize;
        hitPoint.x += Random.Range( -mod, mod);

        return hitPoint;
    }
}
