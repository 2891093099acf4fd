/*
 * Appears at the average position of its first targets, shows its particle, fires the skill at
 * once, and destroys itself after delayForSkillNow seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillBullet_32 : SkillBullet_Base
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
        mTargetPosition = Unit.AveragePosition(_firstTargets);
        StartCoroutine(Co_Play());
    }

    IEnumerator Co_Play()
    {
        transform.position = (mTargetPosition);

        goParticle.SetActive(true);
        ActiveSkill();


        // Here delayForSkillNow only delays destruction, since the skill has already fired.
        yield return new WaitForSeconds(delayForSkillNow);
        Destroy(gameObject);
    }
}
