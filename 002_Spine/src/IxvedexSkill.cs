/*
 * Turns skill identifiers into battle effects on heroes. CreateSkill2 loads a skill's prefab from
 * Resources. Play, called once per skill by SkillNow, clones that prefab for each live target,
 * gets the matching component and calls Init and then Play on it. Play2 does the same for the
 * leader bonus, which needs only the owner. Normal, combo and casting-cancel attacks use no prefab
 * and deal damage directly through the owner's CalDamage and each target's Damaged. The other
 * static helpers read DicHero and DicSkillOrder for icon names, a hero's skill sets and whether a
 * hero has a combo-type skill.
 */
using System.Collections.Generic;
using UnityEngine;

public class IxvedexSkill
{
    
    /// <summary>
    /// Maps a skill to its prefab path under Prefabs/Skill and loads it with Resources.Load.
    /// NORMAL_ATTACK and any skill without a case return null. Play's attack and cancel cases never
    /// read the prefab, so null is fine for them. Resources.Load also yields null when no
    /// GameObject asset sits at the path.
    /// </summary>
    public static GameObject CreateSkill2(ESkill _targetSkill)
    {
        GameObject res = null;
        
        switch (_targetSkill)
        {
            case ESkill.LEADER_BONUS:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_LeaderPositionBonusAtk");
                break;
            case ESkill.STUN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Stun");
                break;
            case ESkill.FREEZING:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Freezing");
                break;
            case ESkill.RECOVERY:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Recovery");
                break;
            case ESkill.PLAY:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Play");
                break;
            case ESkill.POISON:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Poison");
                break;
            case ESkill.BURN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Burn");
                break;
            case ESkill.ATK_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_AtkUp");
                break;
            case ESkill.ATK_DOWN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_AtkDown");
                break;
            case ESkill.MATK_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_MatkUp");
                break;
            case ESkill.MATK_DOWN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_MatkDown");
                break;
            case ESkill.DEF_DOWN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_DefDown");
                break;
            case ESkill.DEF_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_DefUp");
                break;
            case ESkill.SHIELD:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Shield");
                break;
            case ESkill.HP_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_HpUp");
                break;
            case ESkill.MDEF_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_MdefUp");
                break;
            case ESkill.MDEF_DOWN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_MdefDown");
                break;
            case ESkill.BLINDED:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Blinded");
                break;
            case ESkill.SILENCE:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_Silence");
                break;
            case ESkill.STATE_CURE_PHYSICS:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_StateCurePhysics");
                break;
            case ESkill.ELECTRIC_SHOCK:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_ElectricShock");
                break;
            case ESkill.HIT_RATE_DOWN:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_HitRateDown");
                break;
            case ESkill.HIT_RATE_UP:
                res = Resources.Load <GameObject>("Prefabs/Skill/Skill_HitRateUp");
                break;
                
            case ESkill.NORMAL_ATTACK:
                break;
        }

        return res;
    }

    /// <summary>
    /// Builds the icon sprite name from the numeric value of skillId. A skillId whose value is 12
    /// gives skill_icon_12.
    /// </summary>
    public static string GetIconName(Skill _skill)
    {
        return "skill_icon_" + (int) _skill.skillId;
    }

    /// <summary>
    /// Handles only LEADER_BONUS: it clones the given prefab, initialises its
    /// Skill_LeaderPositionBonusAtk with the owner and plays it. Any other skill matches no case,
    /// so nothing is created.
    /// </summary>
    public static void Play2(ESkill _skill, GameObject _resSkill, HeroUnit _onwer, List <Unit> _targets = null)
    {
        GameObject newSkill = null;

        switch (_skill)
        {
            case ESkill.LEADER_BONUS:
                
                newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                Skill_LeaderPositionBonusAtk skill_LeaderPositionBonusAtk = newSkill.GetComponent <Skill_LeaderPositionBonusAtk>();
                skill_LeaderPositionBonusAtk.Init(_onwer);
                skill_LeaderPositionBonusAtk.Play();

                break;
            
        }
    }
    
    /// <summary>
    /// Applies one skill to a list of targets. Every case skips null entries and units whose
    /// isLive_canTarget is false. Most cases also roll PUtil.IsChance100 with skill_rate for each
    /// target, so each target succeeds or fails on its own roll. RECOVERY, PLAY, ATK_UP, SHIELD,
    /// HP_UP, the cancel cases and the attack cases apply with no roll. Each target that passes
    /// gets a new prefab clone. Entries are cast to HeroUnit, so a non-hero entry makes the cast
    /// throw. An empty list does nothing except where a case shakes the camera after its loop.
    /// </summary>
    public static void Play(InfoSkillSet _skillset, ESkill _skill, GameObject _resSkill, HeroUnit _onwer, List <Unit> _targets)
    {
        GameObject newSkill = null;

        switch (_skill)
        {
            case ESkill.STUN:
                
                // Stun and freezing take only a duration from the set (skill_time), with no
                // strength value.
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        // Each target gets its own roll, so a list of three live targets can end
                        // with anywhere from none to all three stunned.
                        if (PUtil.IsChance100(_skillset.skill_rate))
                        {
                            newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                            Skill_Stun skill_Stun = newSkill.GetComponent <Skill_Stun>();
                            skill_Stun.Init();
                            skill_Stun.Play(_onwer, _skillset.skill_time, (HeroUnit) _targets[i]);
                        }
                    }
                }
                break;

            case ESkill.FREEZING:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        if (PUtil.IsChance100(_skillset.skill_rate))
                        {
                            newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                            Skill_Freezing skill_Freezing = newSkill.GetComponent <Skill_Freezing>();
                            skill_Freezing.Init();
                            skill_Freezing.Play(_onwer, _skillset.skill_time, (HeroUnit) _targets[i]);
                        }
                    }
                }
                break;

            case ESkill.RECOVERY:

                // GetSkillPersent runs once before the loop, from the owner's side and unit code,
                // so every target gets the same strength. RECOVERY truncates it to int, so 12.7
                // becomes 12.
                float skillPersent_RECOVERY = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_Recovery skill_Recovery = newSkill.GetComponent <Skill_Recovery>();
                        skill_Recovery.Init();
                        skill_Recovery.Play(_onwer, (int) skillPersent_RECOVERY, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.PLAY:

                // PLAY truncates the percent to int like RECOVERY, but also passes skill_time as a
                // duration.
                float skillPersent_PLAY = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_Play skill_Play = newSkill.GetComponent <Skill_Play>();
                        skill_Play.Init();
                        skill_Play.Play(_onwer, (int) skillPersent_PLAY, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.POISON:

                float skillPersent_POISION = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        if (PUtil.IsChance100(_skillset.skill_rate))
                        {
                            newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                            Skill_Poison skill_Poison = newSkill.GetComponent <Skill_Poison>();
                            skill_Poison.Init();
                            // Poison passes skill_value and skill_time straight from the set as
                            // strength and duration.
                            skill_Poison.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                        }
                    }
                }
                break;

            // Burn takes its strength from skill_value, not from the owner-based percent, and
            // rolls skill_rate for each target.
            case ESkill.BURN:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        if (PUtil.IsChance100(_skillset.skill_rate))
                        {
                            newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                            Skill_Burn skill_Burn = newSkill.GetComponent <Skill_Burn>();
                            skill_Burn.Init();
                            skill_Burn.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                        }
                    }
                }
                break;

            case ESkill.ATK_UP:

                // ATK_UP applies to every live target with no chance roll, and its Play takes no
                // owner.
                float skillPersent_ATK_UP = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_AtkUp skill_AtkUp = newSkill.GetComponent <Skill_AtkUp>();
                        skill_AtkUp.Init();
                        skill_AtkUp.Play(skillPersent_ATK_UP, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.ATK_DOWN:

                // ATK_DOWN computes the percent once as ATK_UP does, but applies it only to
                // targets that pass the skill_rate roll.
                float skillPersent_ATK_DOWN = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        if (PUtil.IsChance100(_skillset.skill_rate))
                        {
                            newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                            Skill_AtkDown skill_AtkDown = newSkill.GetComponent <Skill_AtkDown>();
                            skill_AtkDown.Init();
                            skill_AtkDown.Play(skillPersent_ATK_DOWN, _skillset.skill_time, (HeroUnit) _targets[i]);
                        }
                    }
                }
                break;

            case ESkill.MATK_UP:

                float skillPersent_MATK_UP = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    // The chance roll comes last in the condition. C#'s short-circuit && therefore
                    // rolls only for non-null live targets, which gives the same result as the
                    // nested ifs above.
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_MatkUp skill_MatkUp = newSkill.GetComponent <Skill_MatkUp>();
                        skill_MatkUp.Init();
                        skill_MatkUp.Play(_onwer, skillPersent_MATK_UP, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.MATK_DOWN:

                float skillPersent_MATK_DOWN = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_MatkDown skill_MatkDown = newSkill.GetComponent <Skill_MatkDown>();
                        skill_MatkDown.Init();
                        skill_MatkDown.Play(_onwer, skillPersent_MATK_DOWN, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.DEF_DOWN:

                float skillPersent_DEF_DOWN = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_DefDown skill_DefDown = newSkill.GetComponent <Skill_DefDown>();
                        skill_DefDown.Init();
                        skill_DefDown.Play(_onwer, skillPersent_DEF_DOWN, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.DEF_UP:

                float skillPersent_DEF_UP = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_DefUp skill_DefUp = newSkill.GetComponent <Skill_DefUp>();
                        skill_DefUp.Init();
                        // DEF_UP and MDEF_UP truncate the percent to int, while DEF_DOWN and
                        // MDEF_DOWN pass the float unchanged.
                        skill_DefUp.Play(_onwer, (int) skillPersent_DEF_UP, _skillset.skill_time ,(HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.MDEF_UP:

                float skillPersent_MDEF_UP = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_MdefUp skill_MdefUp = newSkill.GetComponent <Skill_MdefUp>();
                        skill_MdefUp.Init();
                        skill_MdefUp.Play(_onwer, (int) skillPersent_MDEF_UP, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.MDEF_DOWN:

                float skillPersent_MDEF_DOWN = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_MdefDown skill_MdefDown = newSkill.GetComponent <Skill_MdefDown>();
                        skill_MdefDown.Init();
                        skill_MdefDown.Play(_onwer, skillPersent_MDEF_DOWN, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.SHIELD:

                // The shield strength is the owner-based percent, computed once and given to every
                // live target with no chance roll.
                float skillPersent_SHIELD = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);

                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_Shield skill_Shield = newSkill.GetComponent <Skill_Shield>();
                        skill_Shield.Init();
                        skill_Shield.Play(_onwer, skillPersent_SHIELD, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                
                // After the loop, a vertical camera shake plays only for owner unit codes 1, 4 and
                // 103. It plays once per call, even if no target was live.
                if(_onwer.unitCode == 1 || _onwer.unitCode == 4 || _onwer.unitCode == 103)
                    PGameCam.ins.shakeBody.PlayShakeVerticalPower3_2();
                break;

            case ESkill.HP_UP:      
                float skillPersent_HP_UP = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
                        
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_HpUp skill_HpUp = newSkill.GetComponent <Skill_HpUp>();
                        skill_HpUp.Init();
                        skill_HpUp.Play(_onwer, skillPersent_HP_UP, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            // Blinded, silence, state cure, electric shock and hit rate up all pass skill_value
            // and skill_time directly, and apply only to targets that pass the skill_rate roll.
            case ESkill.BLINDED:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_Blinded skill_Blinded = newSkill.GetComponent <Skill_Blinded>();
                        skill_Blinded.Init();
                        skill_Blinded.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.SILENCE:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_Silence skill_Silence = newSkill.GetComponent <Skill_Silence>();
                        skill_Silence.Init();
                        skill_Silence.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.STATE_CURE_PHYSICS:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_StateCurePhysics skill_StateCurePhysics = newSkill.GetComponent <Skill_StateCurePhysics>();
                        skill_StateCurePhysics.Init();
                        skill_StateCurePhysics.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.ELECTRIC_SHOCK:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_ElectricShock skill_ElectricShock = newSkill.GetComponent <Skill_ElectricShock>();
                        skill_ElectricShock.Init();
                        skill_ElectricShock.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.HIT_RATE_DOWN:
                
                // HIT_RATE_DOWN is the only one of these roll-gated status cases that uses the
                // owner-based percent, and its Play takes no owner.
                float skillPersent_HIT_RATE_DOWN = IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);

                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_HitRateDown skill_HitRateDown = newSkill.GetComponent <Skill_HitRateDown>();
                        skill_HitRateDown.Init();
                        skill_HitRateDown.Play(skillPersent_HIT_RATE_DOWN, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            case ESkill.HIT_RATE_UP:
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget && PUtil.IsChance100(_skillset.skill_rate))
                    {
                        newSkill = GameObject.Instantiate <GameObject>(_resSkill);
                        Skill_HitRateUp skill_HitRateUp = newSkill.GetComponent <Skill_HitRateUp>();
                        skill_HitRateUp.Init();
                        skill_HitRateUp.Play(_onwer, _skillset.skill_value, _skillset.skill_time, (HeroUnit) _targets[i]);
                    }
                }
                break;

            // Both cancel variants stop casting on targets. ATK_CANCEL_CASTING first deals
            // normal-attack damage through SkillNow_NomalAttack, which also shakes the camera, and
            // only then checks the targets.
            case ESkill.CANCEL_CASTING:
            case ESkill.ATK_CANCEL_CASTING:
                
                if (_skill == ESkill.ATK_CANCEL_CASTING)
                {
                    SkillNow_NomalAttack(_onwer, _skillset, _targets);
                }
                
                for (int i = 0; i < _targets.Count; i++)
                {
                    if (_targets[i] != null && _targets[i].isLive_canTarget)
                    {
                        HeroUnit targetHero = _targets[i] as HeroUnit;
                        // The target's isCasting1 flag decides whether the cancel effect runs.
                        // Targets that are not casting are left as they are, apart from any damage
                        // dealt above.
                        if (targetHero.isCasting1)
                        {
                            // No prefab is cloned here. The Skill_CancelCasting is fetched from
                            // SkillResourcesHolder for each casting target, and _resSkill is not
                            // used.
                            Skill_CancelCasting skill_CancelCasting = (Skill_CancelCasting) SkillResourcesHolder.ins.Get(ESkill.CANCEL_CASTING);
                            skill_CancelCasting.Play(targetHero);
                        }
                    }
                }
                break;
            
            // Normal and combo attacks ignore _resSkill and deal damage straight from the owner's
            // stats.
            case ESkill.NORMAL_ATTACK:
                
                SkillNow_NomalAttack(_onwer, _skillset, _targets);
                break;
                
            case ESkill.COMBO_ATTACK:
                
                SkillNow_ComboAttack(_onwer, _skillset, _targets);
                break;
        
        }
    }

    /// <summary>
    /// Damages each live target and, for each target hit, uses extra2 of the skill-order row as a
    /// chance to reset the owner's skill cooldown. Two live targets mean two independent rolls. One
    /// camera shake follows the loop, even when no target was live.
    /// </summary>
    static void SkillNow_ComboAttack(HeroUnit _onwer, InfoSkillSet _skillset, List <Unit> _targets)
    {
        // The owner-based percent is truncated to int once and reused for every target. CalDamage
        // still runs separately for each target.
        int skillPersent = (int)IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
        
        ESkill resetSkill = (ESkill) DicSkillOrder.dicData[_skillset.skill_order].extra1;
        int resetRate = DicSkillOrder.dicData[_skillset.skill_order].extra2;

        for (int i = 0; i < _targets.Count; i++)
        {
            if (_targets[i] != null && _targets[i].isLive_canTarget)
            {
                // A new DamageInfo is built for each target. Damaged receives it by ref, with true
                // as its second argument.
                DamageInfo damage = _onwer.CalDamage(skillPersent);
                ((HeroUnit) _targets[i]).Damaged(ref damage, true);

                if (PUtil.IsChance100(resetRate))
                {
                    // The remaining time is set to a fixed 1 rather than reduced, so several
                    // successful rolls in one call end the same as a single one.
                    _onwer.unitInfo.skillCooldown.SetRemainTime(1f);
                }
            }
        }

        PGameCam.ins.shakeBody.PlayShakeVerticalPower3_2();
    }

    /// <summary>
    /// Runs the same damage loop as the combo attack but without the cooldown roll. Both
    /// NORMAL_ATTACK and ATK_CANCEL_CASTING use it.
    /// </summary>
    static void SkillNow_NomalAttack(HeroUnit _onwer, InfoSkillSet _skillset, List <Unit> _targets)
    {
        int skillPersent = (int)IxvedexHero.GetSkillPersent(_onwer.unitSide, _onwer.unitCode, _skillset);
        for (int i = 0; i < _targets.Count; i++)
        {
            if (_targets[i] != null && _targets[i].isLive_canTarget)
            {
                DamageInfo damage = _onwer.CalDamage(skillPersent);
                ((HeroUnit) _targets[i]).Damaged(ref damage, true);
            }
        }

        PGameCam.ins.shakeBody.PlayShakeVerticalPower3_2();
    }
    
    /// <summary>
    /// Plays the skills in dicSkill, pairing the n-th entry in enumeration order with
    /// selectedHeros[n] as its targets and with dicSkillSet for its data. _skillShot narrows the
    /// set: FIRST plays only entry 0, SECOND only entry 1, ALL plays every entry.
    /// </summary>
    public static void SkillNow(InfoSkillAttack _infoSkillAttack, ESkillShot _skillShot = ESkillShot.ALL)
    {
        int forIdx = 0;
            
        foreach (var VARIABLE in _infoSkillAttack.dicSkill)
        {
            // With SECOND, the first entry fails this test but forIdx still advances, so the
            // second entry plays against selectedHeros[1].
            if (_skillShot == ESkillShot.ALL || (_skillShot == ESkillShot.FIRST && forIdx == 0) || (_skillShot == ESkillShot.SECOND && forIdx == 1))
            {
                ESkill iSkill = VARIABLE.Key;

                // A skill whose target list is empty is not played at all, so none of its prefabs,
                // damage or camera shake happen.
                if (_infoSkillAttack.selectedHeros[forIdx].Count > 0)
                {
                    Play(_infoSkillAttack.dicSkillSet[iSkill], iSkill, _infoSkillAttack.dicSkill[iSkill], _infoSkillAttack.onwer, _infoSkillAttack.selectedHeros[forIdx]);
                }
            }
                
            // forIdx advances on every entry, filtered or not, which keeps it in step with the
            // selectedHeros index.
            forIdx++;
        }
    }

    /// <summary>
    /// Looks up the hero's current rating and returns the skill sets DicHero lists for that hero at
    /// that rating.
    /// </summary>
    public static InfoSkillSet[] GetAllSkillSet(int _heroId)
    {
        int rating = IxvedexHero.GetRating(_heroId);
        InfoSkillSet[] skillSet = DicHero.GetSkillOrder(_heroId, rating);

        return skillSet;
    }

    /// <summary>
    /// Checks the first two skill orders of the hero's rating-1 entry for COMBO_ATTACK or
    /// ATK_CANCEL_CASTING. Only rating 1 is examined, whatever the hero's current rating, and
    /// skillOrders must hold at least two entries.
    /// </summary>
    public static bool HasSkill_ComboAttack(int _heroId)
    {
        int order1stSkillId = DicHero.dicData[_heroId].dicInfoByRating[1].skillOrders[0].skill_order;
        int order2ndSkillId = DicHero.dicData[_heroId].dicInfoByRating[1].skillOrders[1].skill_order;

        // A skill order of 0 is treated as an empty slot and never looked up in DicSkillOrder.
        if (order1stSkillId != 0)
        {
            int order1Skill = DicSkillOrder.dicData[order1stSkillId].skill_id;

            if (order1Skill == (int) ESkill.COMBO_ATTACK || order1Skill == (int) ESkill.ATK_CANCEL_CASTING)
            {
                return true;
            }
        }

        if (order2ndSkillId != 0)
        {
            int order2Skill = DicSkillOrder.dicData[order2ndSkillId].skill_id;

            if (order2Skill == (int) ESkill.COMBO_ATTACK || order2Skill == (int) ESkill.ATK_CANCEL_CASTING)
            {
                return true;
            }
        }

        return false;
    }
}
