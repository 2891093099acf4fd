/*
 * Removes listed status-effect skills from a hero. Init reads this skill's table row to build the
 * list of skill ids to cure. Play then shows effects at the head and feet, detaches every listed
 * skill on the target, plays a sound and destroys itself. The cure is instant and nothing stays
 * registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill_StateCurePhysics : Skill
{

    public override ESkill skillId { get { return ESkill.STATE_CURE_PHYSICS; } }
    private HeroUnit mTarget;
    public GameObject effect_top;
    public GameObject effect_bottom;

    public AudioClip clipSkill;
    private List<ESkill> mWillCureList = new List<ESkill>();
    /// <summary>
    /// 데이터 세팅시 스킬별로 해당하는 상태이상 스킬첨부
    /// </summary>
    private void FillWillCureList()
    {

        // extra1 holds comma-separated integers, each cast to an ESkill, so a value such as "3,7"
        // gives two entries. An empty or non-numeric entry makes int.Parse throw.
        string _extra1 = DicSkill.dicData[(int)skillId].extra1;
        mWillCureList = new List<ESkill>();
        string[] _split = _extra1.Split(',');

        for (int i = 0; i < _split.Length;i++)
        {
            int _n = int.Parse(_split[i]);
            mWillCureList.Add((ESkill)_n);
        }
    }

    public override void Init()
    {
        base.Init();
        // The list is filled only here, so Init must run before Play or nothing is cured.
        FillWillCureList();
    }

    private void CureSkill()
    {
        foreach (ESkill skill in mWillCureList)
        {
            if (mTarget.skillHolder.HasSkill(skill))
            {
                // The list is copied because each Detach removes that skill from the holder while
                // the loop runs.
                List<Skill> list = new List<Skill>(mTarget.skillHolder.GetSkills(skill));
                for (int i = 0; i < list.Count; i++)
                    list[i].Detach();
            }
        }
    }
    /// <summary>
    /// 스킬을 재생한다.
    /// </summary>
    public void Play(HeroUnit _onwer, int _effectPersent, int _playTime, HeroUnit _target)
    {
        mTarget = _target;
        if (mTarget.isLive_canTarget)
        {
            PParticlePlayer.Create_Play(effect_top, 3, mTarget.boneHeadTop);
            PParticlePlayer.Create_Play(effect_bottom, 3, mTarget.tn);
            CureSkill();
            PSoundManager.ins.PlayOneShot(clipSkill);
        }
        // The object is destroyed even when the target is not live and nothing was cured.
        Destroy(gameObject);
    }
    public override void Detach()
    {
        Stop();
    }

    public override void Stop()
    {
        
    }
}
