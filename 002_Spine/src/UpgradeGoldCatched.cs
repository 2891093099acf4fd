/*
 * Stores a level-up gold cost for each unit code as a BigInt, computed by
 * IxvedexHero.CalLevelUpgradeCost at the moment CatchHeroLevelUpGold is called. A read returns
 * whatever the last catch stored for that code.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeGoldCatched: MonoBehaviour
{
    public static UpgradeGoldCatched ins { get; private set; }

    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        ins = null;
    }

    private Dictionary<int, BigInt> mHeroLevelUpGoldCatched = new Dictionary<int, BigInt>();

    public void CatchHeroLevelUpGold(int _unitCode){
        if(mHeroLevelUpGoldCatched.ContainsKey(_unitCode) == false){
            mHeroLevelUpGoldCatched.Add(_unitCode, new BigInt(0L));
        }
        mHeroLevelUpGoldCatched[_unitCode] = IxvedexHero.CalLevelUpgradeCost(_unitCode);
    }
    /// <summary>
    /// A code that was never caught gets a new, very large value instead of a dictionary lookup
    /// that would throw.
    /// </summary>
    public BigInt GetHeroLevelUpGoldCatched(int _unitCode){
        if (mHeroLevelUpGoldCatched.ContainsKey(_unitCode) == false){
            BigInt retVal = new BigInt("99999999999999999999");
            return retVal;
        }
        return mHeroLevelUpGoldCatched[_unitCode];
    }
}
