/*
 * Pools the HP bar and damage items shown over the field. All of them are created under this
 * transform from templates that Awake hides, so clones start inactive. Init builds both pools and
 * must run before either getter, since the pools are null until then. Each getter pops an item and
 * sets its onRelease so the item can push itself back. Casting items are instantiated on every
 * call and are not pooled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiField : MonoBehaviour
{
    public static UiField ins { get; private set; }

    public GameObject mResItemUnitHP;
    public GameObject mResItemUnitDamage;
    public GameObject resItemUiUnitCasting;

    PObjPool<UiItemUnitHP> mPoolItemUnitHP;
    PObjPool<UiItemUnitDamage> mPoolItemUnitDamage;

    private void Awake()
    {
        ins = this;
        mResItemUnitHP.SetActive(false);
        mResItemUnitDamage.SetActive(false);
    }

    /// <summary>
    /// 필드에서 사용할 오브젝트 풀링 관련
    /// </summary>
    public void Init()
    {
        // Repeat calls keep the existing pools.
        if (mPoolItemUnitHP == null)
        {
            mPoolItemUnitHP = new PObjPool<UiItemUnitHP>();

            mPoolItemUnitHP.Init(OnCreateItemUnitHP, 10, 1);

        }
        if (mPoolItemUnitDamage == null)
        {
            mPoolItemUnitDamage = new PObjPool<UiItemUnitDamage>();

            mPoolItemUnitDamage.Init(OnCreateItemUnitDamage, 10, 10);

        }
    }

    UiItemUnitHP OnCreateItemUnitHP()
    {
        GameObject _goItem = Instantiate(mResItemUnitHP, transform);
        _goItem.SetActive(false);
        return _goItem.GetComponent<UiItemUnitHP>();
    }
    UiItemUnitDamage OnCreateItemUnitDamage()
    {
        GameObject _goItem = Instantiate(mResItemUnitDamage, transform);
        _goItem.SetActive(false);
        return _goItem.GetComponent<UiItemUnitDamage>();
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public UiItemUnitHP GetUiItemUnitHP()
    {
        UiItemUnitHP _item = mPoolItemUnitHP.Pop();
        // onRelease is set on every pop, so a reused item returns to this pool.
        _item.onRelease = OnReturnItemUnitHP;
        return _item;
    }
    public UiItemUnitDamage GetUiItemUnitDamage()
    {
        UiItemUnitDamage _item = mPoolItemUnitDamage.Pop();
        _item.onRelease = OnReturnItemUnitDamage;
        return _item;
    }
    public UiItemUnitCasting GetUiItemUnitCasting()
    {
        GameObject _goItem = Instantiate(resItemUiUnitCasting, transform);
        return _goItem.GetComponent<UiItemUnitCasting>();
    }

    void OnReturnItemUnitHP(UiItemUnitHP _item)
    {
        mPoolItemUnitHP.Push(_item);
    }
    void OnReturnItemUnitDamage(UiItemUnitDamage _item)
    {
        mPoolItemUnitDamage.Push(_item);
    }
}
