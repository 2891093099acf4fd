/*
 * Resets the skill levels of all opened heroes and credits the summed refund, which
 * CalResetSkillPoint gives per hero. Payment is one reset ticket if any is held, else 1000 jewels.
 * TryResetSkillPointAll stops on a zero total, then branches to ProcessByTicket or ProcessByJem
 * for confirmation. Each of these requests ban info from the server. Only a successful, non-banned
 * reply reaches ResetSkillPointAll, which charges, resets, credits, refreshes and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class AntSkillPointResetAll : MonoBehaviour {
    public UILabel lbJem;
    public UILabel lbTicket;
    public GameObject goTicket;
    public GameObject goJem;
    
    public void BtnResetSKillPointAll() {
        TryResetSkillPointAll();
    }
    
    /// <summary>
    /// Shows either the ticket count panel or the fixed jewel cost, following whether a ticket is
    /// held now.
    /// </summary>
    public void UpdateDisplay() {
        if (DataManager.ins.HasTicket_SkillReset()) {
            goTicket.SetActive(true);
            goJem.SetActive(false);
            lbTicket.text = string.Format(DicMsg.ToMsg(20173), DataManager.ins.Skill_Reset_Ticket);
        } else {
            goTicket.SetActive(false);
            goJem.SetActive(true);
            lbJem.text = 1000.ToString();
        }
    }
    
    public void TryResetSkillPointAll() {
        BigInt skillPointAll = GetSkillPointAll();
        // A total of zero means no opened hero has points to return, so nothing is charged.
        if (0 == skillPointAll) {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20172));
            UiAsk.ins.BringIn();
            return;
        }

        if (DataManager.ins.HasTicket_SkillReset()) {
            ProcessByTicket(skillPointAll);
        } else {
            ProcessByJem();
        }
    }

    private BigInt GetSkillPointAll() {
        List<int> heros = DataManager.ins.GetAllOpenedHeros();
        BigInt skillPointAll = 0;
        for (int i = 0; i < heros.Count; i++) {
            int heroId = heros[i];
            skillPointAll+= IxvedexHero.CalResetSkillPoint(heroId);
        }

        return skillPointAll;
    }

    private void ProcessByTicket(BigInt _skillPointAll) {
        UiAsk.ins.SetInfo_YesNo(string.Format(DicMsg.ToMsg(20403), _skillPointAll));
        UiAsk.ins.BringIn((_r) => {
            if (_r != eAskResult.YES)
                return;

            ResetSkillPointAll_NetCheck();
        });
    }

    private void ProcessByJem() {
        BigInt skillPointAll = GetSkillPointAll();

        // The jewel check runs before the confirmation dialog, so a short balance never reaches
        // the server request.
        if (DataManager.ins.jewel < 1000) {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
            UiAsk.ins.BringIn();
            return;
        }

        UiAsk.ins.SetInfo_YesNo(string.Format(DicMsg.ToMsg(20404), 1000, skillPointAll));
        UiAsk.ins.BringIn((_r) => {
            if (_r != eAskResult.YES)
                return;

            ResetSkillPointAll_NetCheck();
        });
    }

    private void ResetSkillPointAll_NetCheck() {
        UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20322));
        // The reset happens only inside the callback, after the ban info reply arrives.
        NetManager2.Get().Request_BanInfo(DataManager.gameId, ResetSkillPointAll_NetCheckResult);
    }

    private void ResetSkillPointAll_NetCheckResult(PResult _r) {
        UiNetworkIcon.ins.DissMiss();
        if (_r.isSuccess) {
            // A banned user is sent to the ban flow and is not charged.
            if (IxvedexETC.IsBanUser()) {
                IxvedexETC.TryUserBan();
                return;
            }
            
            ResetSkillPointAll();
        } else {
            UiAsk.ins.SetInfo_Yes(string.Format(DicMsg.ToMsg(Msg.NETWORK_CONNECTION_FAIL), _r.GetMessage()));
            UiAsk.ins.BringIn();
        }
    }

    private void ResetSkillPointAll() {
        // The total is summed again when the reset is applied, before levels are reset. It
        // therefore reflects hero state at reply time, not at dialog time.
        BigInt skillPointAll = GetSkillPointAll();
        
        // The payment source is chosen again here, so it follows the ticket count at this moment.
        if (DataManager.ins.HasTicket_SkillReset()) {
            DataManager.ins.Minus_Reset_Ticket(1);
        } else {
            DataManager.ins.MinusJewel(1000);
        }
        
        DataManager.ins.ResetHeroSkillLevelAll();
        IxvedexHero.ClearSkillPersentAll();
        DataManager.ins.PlusSkillPoint(skillPointAll);
        
        UpdateDisplay();
        // Saving comes after all data changes and the display refresh, so the stored state
        // includes the charge and the refund.
        SaveManager.ins.Save();
        
        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20174));
        UiAsk.ins.BringIn();
    }
}
