/*
 * Keeps a rebirth attack bonus as a BigInt, saved and loaded as decimal text under
 * KEY_REBIRTH_ATKUP.
 */
using UnityEngine;

public class RebirthManager : MonoBehaviour
{
    public const string KEY_REBIRTH_ATKUP = "key_rb_dkeislw1w";

    #region Awake, OnDestroy
    public static RebirthManager ins { get; private set; }
    void Awake()
    {
        RebirthManager.ins = this;
    }
    void OnDestroy()
    {
        if (RebirthManager.ins == this)
            RebirthManager.ins = null;
    }
    #endregion

    #region 데이터 처리

    public static BigInt rebirthAtkUp = new BigInt(0);

    public void Load(PSaveKit _kit)
    {
        // A missing key loads as "0", so a fresh save starts with no bonus.
        rebirthAtkUp = new BigInt(_kit.GetString(KEY_REBIRTH_ATKUP, "0"));
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetString(KEY_REBIRTH_ATKUP, rebirthAtkUp.ToString());
    }
    #endregion

    
    public static void UpdateRebirthAtkUp(int _clearCount, int _stage)
    {
        BigInt v = new BigInt(_clearCount);
        // _stage / 2 is integer division: 3 clears at stage 41 gives 3*50 + 20 = 170.
        v = v * (BigInt)50 + (_stage / 2); // 1회 클리어 = 50 + (스테이지 증가값(2스테이지 = 1의 연산이라고 생각하시면))...

        // A lower result is ignored, so the bonus never drops.
        if (v > rebirthAtkUp)
        {
            // 오직 증가만 처리한다.
            rebirthAtkUp = v;
        }
    }
}
