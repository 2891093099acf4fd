/*
 * Singleton pool of skill objects keyed by ESkill. Initlize registers the cancel-casting prefab
 * with an empty stack and pre-creates two inactive instances under this object. Get pops an
 * instance, first adding two more when the stack is empty. PushItem returns a skill to the stack
 * of its skillId.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스킬 리소스 풀링
/// </summary>
public class SkillResourcesHolder : MonoBehaviour
{
    const int PLUS_ITEM_COUNT = 2;

    public static SkillResourcesHolder ins { get; private set; }

    Dictionary<ESkill, GameObject> mDicRes = new Dictionary<ESkill, GameObject>();
    Dictionary<ESkill, Stack<Skill>> mDicPool = new Dictionary<ESkill, Stack<Skill>>();

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        // The static reference is cleared only while it still points here, so a newer instance
        // that set itself in Awake is kept.
        if (ins == this)
        {
            ins = null;
        }

        mDicRes.Clear();
        mDicRes = null;

        mDicPool.Clear();
        mDicPool = null;
    }

    public void Initlize()
    {
        mDicRes.Add(ESkill.CANCEL_CASTING, Resources.Load<GameObject>("Prefabs/Skill/Skill_CancelCasting"));
        mDicPool.Add(ESkill.CANCEL_CASTING, new Stack<Skill>());


        MakeDefaultItem();
    }

    void MakeDefaultItem()
    {
        foreach (var item in mDicRes)
        {
            PrepareInstantItem(item.Key, PLUS_ITEM_COUNT);
        }
    }

    void PrepareInstantItem(ESkill _skillId, int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            GameObject goItem = Instantiate(mDicRes[_skillId]);
            goItem.transform.SetParent(transform);
            Skill pPItem = goItem.GetComponent<Skill>();
            pPItem.Init();
            goItem.gameObject.SetActive(false);
            mDicPool[_skillId].Push(pPItem);
        }
    }

    public Skill Get(ESkill _skillId)
    {
        // Only ids registered in Initlize have a stack; any other ESkill throws
        // KeyNotFoundException here.
        if (mDicPool[_skillId].Count == 0)
            PrepareInstantItem(_skillId, PLUS_ITEM_COUNT);

        return mDicPool[_skillId].Pop();
    }

    public void PushItem(Skill _skill)
    {
        mDicPool[_skill.skillId].Push(_skill);
    }
}
