/*
 * Takes the first targets in turn. For each one it spawns a copy of the particle at that target's
 * ring position, fires the skill, plays the hit sound and shakes the camera, spacing the hits 0.2
 * seconds apart. Four seconds after the last hit the bullet destroys itself; an empty list just
 * waits those four seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillBullet_23 : SkillBullet_Base
{
    public Transform mTn;
    public Vector3 mTargetPosition;
    public AudioClip mClipHitGround;

    public float delayForSkillNow;
    public GameObject goParticle;

    void Awake()
    {
        mTn = transform;
    }

    public override void ShootBullet(List<Unit> _firstTargets)
    {
        StartCoroutine(Co_Play(_firstTargets));
    }

    IEnumerator Co_Play()
    {
        transform.position = (mTargetPosition);

        goParticle.SetActive(true);
        PGameCam.ins.shakeBody.PlayShakeForKill();

        yield return new WaitForSeconds(delayForSkillNow);

        ActiveSkill();
        PGameCam.ins.shakeBody.PlayShakeVerticalPower5();
        PSoundManager.ins.PlayOneShot(mClipHitGround);

        yield return new WaitForSeconds(2);

        Destroy(gameObject);
    }

    IEnumerator Co_Play(List<Unit> _firstTargets)
    {
        for (int i = 0; i < _firstTargets.Count; i++)
        {
            var _vec = Unit.PositionForTargetRing(_firstTargets[i]);
            var _particle = Instantiate(goParticle);
            _particle.transform.position = (_vec);
            _particle.SetActive(true);
            // Each particle copy is destroyed five seconds after it spawns, whatever happens to
            // the bullet.
            Destroy(_particle, 5);

            // The same attack info is fired once per target, so three targets produce three
            // SkillNow calls spread over 0.4 seconds.
            ActiveSkill();
            PSoundManager.ins.PlayOneShot(mClipHitGround);
            PGameCam.ins.shakeBody.PlayShakeVerticalPower5();

            yield return new WaitForSeconds(0.2f);

        }
        yield return new WaitForSeconds(4);

        Destroy(gameObject);
    }



}
