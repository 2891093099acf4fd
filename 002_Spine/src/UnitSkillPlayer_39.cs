/*
 * Fires a SkillBullet_20 from the tail transform at the first targets from OnSkillNow and
 * OnSkillEnd when a target exists. When the unit's death ends, it spawns an explosion effect under
 * the unit's body. CoAction locks animation for the skill animation's length, then unlocks and
 * switches to HERO_THINK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillPlayer_39 : UnitSkillPlayer
{
    [Header("- Only UnitSkillPlayer_39 (유엽)")]
    public Transform tail;
    public GameObject explostionEffect;
    public SkillBullet_20 resSkillBullet_20;

    protected override void OnDieEnd()
    {
        base.OnDieEnd();

        GameObject _effect = Instantiate(explostionEffect, unit.body);
        // The Spine bone's x becomes the local x, with y and z at zero, so the explosion lines up
        // horizontally with that bone on the body's baseline. FindBone returns null when the
        // skeleton has no bone named "bone".
        Vector3 _pos = new Vector3(unit.unitAnimator.spinAnimator.skeleton.FindBone("bone").x, 0, 0);
        _effect.transform.localPosition = _pos;
        // Activated only after the local position is set.
        _effect.SetActive(true);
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
        unit.lockAnimation = false;
        unit.mainFSM.In(EState.HERO_THINK);
    }

    void ShootNow()
    {
        // The projectile starts at the tail's world position rather than at a hand bone.
        if (hasTarget)
        {
            // 투사체...
            SkillBullet_20 _bullet = PUtil.CreateObject<SkillBullet_20>(resSkillBullet_20.gameObject, tail.position);
            _bullet.SetSkillInfo(GetInfoSkillAttack());
            _bullet.ShootBullet(GetFirstTargets());
        }
    }
}
