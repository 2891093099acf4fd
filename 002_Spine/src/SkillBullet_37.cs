/*
 * Fires the skill as soon as it is shot, with a camera shake and a bomb sound, and ignores the
 * target list it is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillBullet_37 : SkillBullet_Base
{
    public AudioClip clipBomb;
    public override void ShootBullet(List<Unit> _firstTargets)
    {
        gameObject.SetActive(true);
        PGameCam.ins.shakeBody.PlayShakeVerticalPower5();
        PSoundManager.ins.PlayOneShot(clipBomb);

        IxvedexSkill.SkillNow(mInfoSkillAttack, ESkillShot.ALL);
    }
}
