/*
 * Adds up field gold earned during a stage and keeps that sum as lastWonStageGold when the stage
 * ends in a win. That value persists through PSaveKit as a string. Init must be called once for
 * the GameEvent handlers to be attached, and a rebirth clears both values.
 */
using UnityEngine;

public class LastStageGoldSystem : MonoBehaviour
{
    public static LastStageGoldSystem ins { get; private set; }

    const string KEY_LAST_WON_STAGE_GOLD = "df23d_lastWonStageGold";

    public BigInt lastWonStageGold = new BigInt(0);

    BigInt mGoldSumOfStage = new BigInt(0);

    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this) ins = null;
    }

    public void Load(PSaveKit _kit)
    {
        // Written with BigInt.ToString and parsed back by the string constructor. A missing key
        // gives zero.
        lastWonStageGold = new BigInt(_kit.GetString(KEY_LAST_WON_STAGE_GOLD, "0"));
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetString(KEY_LAST_WON_STAGE_GOLD, lastWonStageGold.ToString());
    }

    public void Init()
    {
        GameEvent.ins.onStage_Start += OnChangedStage;
        GameEvent.ins.onGetGoldFromField += OnGetGoldFromField;
        GameEvent.ins.onStageEnd += OnStageEnd;
        GameEvent.ins.onRebirthStart += OnRebirth;
    }

    void OnChangedStage()
    {
        mGoldSumOfStage = new BigInt(0);
    }

    void OnGetGoldFromField(BigInt _gold)
    {
        mGoldSumOfStage += _gold;
    }

    /// <summary>
    /// A non-win leaves lastWonStageGold unchanged. The running sum is reset for every result.
    /// </summary>
    void OnStageEnd(eStageResult _r)
    {
        if(_r == eStageResult.WIN)
        {
            lastWonStageGold = mGoldSumOfStage;
        }

        mGoldSumOfStage = new BigInt(0);
    }

    void OnRebirth(int _stage)
    {
        lastWonStageGold = new BigInt(0);
        mGoldSumOfStage = new BigInt(0);
    }
}
