/*
 * Keeps one icon per shown skill on a grid, following the attach and detach notices of a target
 * set by Init. AddEvent subscribes once, and RevEvent or destroy unsubscribes and clears the
 * icons. Each attached skill with isShowIcon adds an icon and raises addedSkillCount, and each
 * detach removes it and lowers the count. onChangedSkillCount reports every change. ResetSkillIcon
 * rebuilds everything from the target's current skill list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Leaf_SkillIcon : MonoBehaviour
{
    public IGauge_SkillHolder_Notice target { get; private set; }

    public Action<int> onChangedSkillCount;

    /// <summary>
    /// Guards against adding the same handler twice or removing one that was never added.
    /// </summary>
    bool mActiveEvent = false;

    public GameObject               resSkillIcon;

    public UIGrid                   skillGrid1             = null;
    /// <summary>
    /// Keys stay after a detach with a null value, so icon lookups must allow null.
    /// </summary>
    public Dictionary<Skill, GameObject> mDicIcon               = new Dictionary<Skill, GameObject>();

    public void Init(IGauge_SkillHolder_Notice _target)
    {
        target = _target;
    }

    public void AddEvent()
    {
        if (target != null && !mActiveEvent)
        {
            mActiveEvent = true;
            target.actionNotice.Add(OnCheckNotice);
        }
    }

    void OnDestroy()
    {
        RevEvent();
    }

    public void RevEvent()
    {
        if (target != null && mActiveEvent)
        {
            target.actionNotice.Rev(OnCheckNotice);
        }
        mActiveEvent = false;
        CleanSkillIcon();
    }

    void OnCheckNotice(EAction _action, object _o)
    {
        switch (_action)
        {
            case EAction.HERO_SKILL_ATTACHED:
                // The notice payload is cast to Skill and throws if it is another type.
                Skill skillAttached = (Skill)_o;
                AddSkillIcon(skillAttached);
                break;
            case EAction.HERO_SKILL_DETACHED:
                Skill skillDetached = (Skill)_o;
                RevSkillIcon(skillDetached);
                break;
        }
    }

    void CleanSkillIcon()
    {
        foreach (var v in mDicIcon)
        {
            if (v.Value != null)
                Destroy(v.Value);
        }
        // Replaced with a new dictionary because entries cannot be removed while the foreach is
        // running.
        mDicIcon = new Dictionary<Skill, GameObject>();
    }

    /// <summary> 출력하기로 한 만큼 카운터</summary>
    public int addedSkillCount { get; private set; }

    void AddSkillIcon(Skill _skill)
    {
        if (_skill.isShowIcon)
        {
            var go = Instantiate(resSkillIcon, skillGrid1.transform);
            go.SetActive(true);
            go.GetComponent<UISprite>().spriteName = IxvedexSkill.GetIconName(_skill);
            // The grid lays out its children again on its next update, not at once.
            skillGrid1.repositionNow = true;

            if (!mDicIcon.ContainsKey(_skill))
            {
                mDicIcon.Add(_skill, null);
            }
            mDicIcon[_skill] = go;
            // Attaching three shown skills and then detaching one leaves a count of 2.
            ++addedSkillCount;
            
            Notice();
        }
    }

    void RevSkillIcon(Skill _skill)
    {
        if (_skill.isShowIcon)
        {
            if (mDicIcon.ContainsKey(_skill))
            {
                Destroy(mDicIcon[_skill]);
                mDicIcon[_skill] = null;
            }

            skillGrid1.repositionNow = true;
            --addedSkillCount;
            
            Notice();
        }
    }

    void Notice()
    {
        if (onChangedSkillCount != null)
        {
            onChangedSkillCount(addedSkillCount);
        }
    }

    public void ResetSkillIcon()
    {
        // addedSkillCount is reset here, so rebuilding counts from zero.
        CleanSkillIcon();
        // Zeroed before re-adding, so the rebuilt count equals the number of shown skills in
        // allSkills.
        addedSkillCount = 0;

        if (target != null)
        {
            foreach (var skillKV in target.skillHolder.allSkills)
            {
                for (int i = 0; i < skillKV.Value.Count; i++)
                {
                    AddSkillIcon(skillKV.Value[i]);
                }
            }
        }
        skillGrid1.repositionNow = true;
    }
}
