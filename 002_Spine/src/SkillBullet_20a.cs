/*
 * Places itself at the enemies' bottom position, then runs two coroutines in parallel. One fires
 * the skill after an optional delay, and the other destroys the object after destroyDelay.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 씬랙분신
/// </summary>
public class SkillBullet_20a : SkillBullet
{
    public float destroyDelay = 3f;
    public float skillAffectDelay;
    public AudioClip clipAffect;

    public override void Play()
    {
        transform.position = UnitSkillCasting_A.GetPosition(mOnwer, mTargets, EEffectPositionType.ENEMY_BOTTOM);
        gameObject.SetActive(true);

        StartCoroutine(Co_Play());
        StartCoroutine(Co_DelayDestroy());
    }

    private IEnumerator Co_Play()
    {
        // With zero or less, the skill fires in the same frame as Play. If destroyDelay is the
        // shorter delay, destruction stops this coroutine before the skill fires.
        if(skillAffectDelay > 0)
        {
            yield return new WaitForSeconds(skillAffectDelay);
        }

        PSoundManager.ins.PlayOneShot(clipAffect);
        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }

    IEnumerator Co_DelayDestroy()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject);
    }
}
