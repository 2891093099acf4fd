/*
 * Resets one hero's skill level for 250 jewels and credits back the skill points computed for that
 * hero. SetHero must be called first, because id 0 makes the button do nothing. onClick_ResetSkill
 * shows a message and stops at skill level 1 or when jewels are short. Otherwise it asks for
 * confirmation, and on YES ResetSkillPoint charges, resets, credits and raises onSkillPointReset.
 */
using System;
using UnityEngine;

public class AntSkillPointReset : MonoBehaviour {
    /// <summary>
    /// Starting with an empty delegate lets ResetSkillPoint raise the event without a null check.
    /// </summary>
    public event Action onSkillPointReset = delegate { };
    private int mHeroId;
    public UILabel lbJem;

    public void SetHero(int _id) {
        mHeroId = _id;
    }

    public void BtnSkillPointReset() {
        onClick_ResetSkill();
    }
    
    public void UpdateDisplay() {
        lbJem.text = 250.ToString();
    }

    public void onClick_ResetSkill() {
        if (0 == mHeroId) {
            return;
        }

        int heroSkillLevel = DataManager.ins.GetHeroSkillLevel(mHeroId);
        if (heroSkillLevel == 1) {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20172));
            UiAsk.ins.BringIn();
            return;
        }
        
        if (DataManager.ins.jewel < 250) {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
            UiAsk.ins.BringIn();
            return;
        }

        // The refund is computed once and captured by the callback, so the amount credited is the
        // one shown in the dialog.
        BigInt resetPoint = IxvedexHero.CalResetSkillPoint(mHeroId);
        UiAsk.ins.SetInfo_YesNo(string.Format(DicMsg.ToMsg(20402), 250, DicMsg.ToMsg(mHeroId),
                resetPoint));
        UiAsk.ins.BringIn((_result) => {
            if (eAskResult.YES != _result)
                return;
            
            ResetSkillPoint(resetPoint);
        });
    }

    private void ResetSkillPoint(BigInt _resetSkillPoint) {
        DataManager.ins.MinusJewel(250);
        DataManager.ins.ResetHeroSkillLevel(mHeroId);
        DataManager.ins.PlusSkillPoint(_resetSkillPoint);
        IxvedexHero.ClearSkillPersent(mHeroId);
        onSkillPointReset();
    }
}
