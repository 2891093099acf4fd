/*
 * One package entry keyed by index into DicShopPack.dicData. UpdateDisplay hides the entry outside
 * its date window, fills the content labels that are assigned and writes the price for cash or gem
 * packs. For records 5 and 4, it replaces the price with a free-claim text when DataManager
 * reports a free pack. BtnHit routes a press to the starter pack popup, a direct cash purchase, a
 * yes/no prompt for a free claim, or a confirm dialog for gem packs. Each purchase path ends in
 * IxvedexShop.BuyPack, whose callback either shows the error or refreshes the pack panel and the
 * shop's free pack display.
 */
using UnityEngine;

public class UiShopPackItem : MonoBehaviour
{
    /// <summary>
    /// Selects the DicShopPack record. The free-pack cases compare the record's own index with 5
    /// and 4, not this field.
    /// </summary>
    public int index;

    public UILabel lbDungeonTicket;
    public UILabel lbSkillPoint;
    public UILabel lbGradeUpStone;
    public UILabel lbJem;
    public UILabel lbRandomHero;
    public UILabel lbFixHero;
    public UILabel lbCost1;
    public UILabel lbCost2;

    [Header("-무료 뽑기 관련")]
    public GameObject goNoticeForFree;

    public void UpdateDisplay()
    {
        InfoShopPack _info = DicShopPack.dicData[index];

        //
        if (System.DateTime.Compare(_info.start_date, PRealDate.Time) > 0)
        {
            gameObject.SetActive(false);
        }
        if (System.DateTime.Compare(_info.end_date, PRealDate.Time) < 0)
        {
            gameObject.SetActive(false);
        }

        //
        Update_DungeonTicket(_info);
        Update_SkillPoint(_info);
        Update_GradeupStone(_info);
        Update_Jem(_info);

        //
        if (_info.costType == ItemType.Cash)
        {
            // Cash prices come from the product record: Korean shows cost_kr with no decimals, and
            // other languages show cost_us with two, for example 1.99.
            var _infoP = DicProduct.dicData[_info.google_id];

            lbCost1.text = DicMsg.ToMsg(20280);

            switch (GameBase.e_LANGUAGE_TYPE)
            {
                case E_LANGUAGE_TYPE.KR:
                    lbCost2.text = string.Format("{0:f0}", _infoP.cost_kr);
                    break;
                case E_LANGUAGE_TYPE.EN:
                    lbCost2.text = string.Format("{0:f2}", _infoP.cost_us);
                    break;
                default:
                    lbCost2.text = string.Format("{0:f2}", _infoP.cost_us);
                    break;
            }
        }
        else if (_info.costType == ItemType.Jem)
        {
            // A gem pack shows only costValue in lbCost2, and lbCost1 keeps its previous text.
            lbCost2.text = _info.costValue.ToString();
        }

        //
        PUtil.SetActive(goNoticeForFree, false);

        // When a free pack is available, the free count from DataManager is formatted into message
        // 20267 and replaces the price just written.
        if (_info.index == 5)
        {
            if (DataManager.ins.dataFirstPurchase.hasFreeNormalPack)
            {
                PUtil.SetActive(goNoticeForFree, true);
                //
                lbCost2.text
                    = string.Format(DicMsg.ToMsg(20267)
                    , DataManager.ins.dataFirstPurchase.freeNormalPack);
            }
        }
        else if (_info.index == 4)
        {
            if (DataManager.ins.HasFree_Package_HeroGet())
            {
                PUtil.SetActive(goNoticeForFree, true);
                //
                lbCost2.text
                    = string.Format(DicMsg.ToMsg(20267)
                    , DataManager.ins.free_package_4_heroget);
            }
        }

    }

    void Update_Jem(InfoShopPack _info)
    {
        if (lbJem != null)
        {
            lbJem.text = _info.jem.ToString();
        }
    }
    void Update_GradeupStone(InfoShopPack _info)
    {
        if (lbGradeUpStone != null)
        {
            lbGradeUpStone.text = _info.gradeup_stone.ToString();
        }
    }
    void Update_DungeonTicket(InfoShopPack _info)
    {
        if (lbDungeonTicket != null)
        {
            lbDungeonTicket.text = _info.dungeon_ticket.ToString();
        }
    }
    void Update_SkillPoint(InfoShopPack _info)
    {
        if (lbSkillPoint != null)
        {
            lbSkillPoint.text = _info.skill_point.ToString();
        }
    }

    public void BtnHit()
    {
        // The pressed index is stored on UiShop before any branch, starter packs included.
        UiShop.ins.lastIndex = index;

        if (StarterPackManager.IsStarterPack(index))
        {
            // Starter packs open their own popup, given a callback that refreshes the pack panel,
            // and skip every purchase path below.
            UiStarterPack.In_BringIn(() => { UiShopPack.ins.UpdateDisplay(); });
            return;
        }

        InfoShopPack _info = DicShopPack.dicData[index];

        //
        if (_info.costType == ItemType.Cash)
        {
            BuyProduct();
        }
        //
        else if (_info.index == 5 && DataManager.ins.dataFirstPurchase.hasFreeNormalPack)
        {
            // A free claim goes through the same BuyProduct call once the player answers Yes.
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(20217));
            UiAsk.ins.BringIn(BtnHit_UseNormalFree_Result);
        }
        else if (_info.index == 4 && DataManager.ins.HasFree_Package_HeroGet())
        {
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(20217));
            UiAsk.ins.BringIn(BtnHit_UseNormalFree_Result);
        }
        else if (_info.costType == ItemType.Jem)
        {
            UiShopAsk.In_BringIn(UiShopAsk.UpdateType.Pack, _info, AskBuyProduct_Result);
        }
    }
    void AskBuyProduct_Result(eAskResult _r)
    {
        if (_r == eAskResult.Yes)
        {
            BuyProduct();
        }
    }
    void BuyProduct()
    {
        var _info = DicShopPack.dicData[index];

        IxvedexShop.ins.BuyPack(_info, BuyProduct_CallBack);
    }
    /// <summary>
    /// Shared by both free-pack prompts; any answer other than Yes does nothing.
    /// </summary>
    void BtnHit_UseNormalFree_Result(eAskResult _r)
    {
        if (_r == eAskResult.Yes)
        {
            BuyProduct();
        }
    }
    void BuyProduct_CallBack(PResult _r)
    {
        if (!_r.isSuccess)
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn();
        }
        else
        {
            if (UiShopPack.ins.gameObject.activeSelf)
            {
                UiShopPack.ins.UpdateDisplay();
            }

            if (UiShop.ins.gameObject.activeSelf)
            {
                UiShop.ins.Update_FreePack();
            }
        }
    }
}
