/*
 * Heals a live target once, right away, from the caster's final damage plus a percent bonus, plays
 * a sound and a particle, then destroys itself whether or not the heal happened.
 */
using UnityEngine;

public class Skill_Recovery : Skill
{
    public override ESkill skillId { get { return ESkill.RECOVERY; } }
    
    public AudioClip sndRecovery;
    public GameObject particleHeal;

    public HeroUnit mHeroUnit;

    /// <summary>
    /// 재생
    /// </summary>
    public void Play(HeroUnit _onwerHero, int _skillPersent, HeroUnit _targetHero)
    {
        if (_targetHero.isLive_canTarget)
        {
            mHeroUnit = _targetHero;
            // The object is parented to the caster, not the target, for the short time before it
            // is destroyed.
            transform.SetParent(_onwerHero.tn);
            PSoundManager.ins.PlayOneShot(sndRecovery);
            // 힐양
            BigInt healValue = _onwerHero.unitInfo.GetFinalDamage_BySchool();
            // The percent is added on top of the base. Example: damage 400 at 50 heals 400 + 200 =
            // 600, where Skill_Play scales the base instead.
            if (_skillPersent > 0) healValue += healValue * _skillPersent / 100;
            PParticlePlayer.Create_Play(particleHeal, 3, _targetHero.tn);
            _targetHero.PlusHP(healValue);

            CureBleeding();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 출혈 치료
    /// </summary>
    private void CureBleeding()
    {
    }

    public override void Detach()
    {
        Stop();
    }

    public override void Stop()
    {
    }
}
