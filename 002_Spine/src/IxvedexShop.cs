/*
 * Runs in-game shop purchases as a scene singleton: resources and auto items paid in jem, jem
 * bought by in-app purchase, gold for a rewarded ad, timed ability boosts paid by ad or jem, and
 * packs paid by cash or jem. Each public Buy method stores its info and finish callback in fields
 * for its own category, then pays by spending currency, buying a store product or showing an ad.
 * On success a matching GiveItems method grants rewards through IxvedexReward, usually saves, and
 * shows the granted items, and then the stored callback gets the PResult. The state is kept per
 * category, so a second purchase of the same category before the first one finishes replaces the
 * stored info and callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IxvedexShop : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; OnDestroy clears it only while it still points to this instance, so destroying
    /// an older copy leaves a newer instance's reference in place.
    /// </summary>
    public static IxvedexShop ins { get; private set; }
    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    /// <summary>
    /// Applies a timed boost straight to the GameSpeed or buff singletons, adding _info.time; any
    /// other item type does nothing, and the returned list is always empty.
    /// </summary>
    List<Data_Item> GiveItems_AbilityUp(InfoShopAbilityUp _info)
    {
        List<Data_Item> _list = new List<Data_Item>();
        switch (_info.item_type)
        {
            case ItemType.GameSpeed:
                GameSpeed.ins.AddItem(_info.item_type, _info.time);
                break;
            case ItemType.GameSpeed3:
                GameSpeed.ins.AddItem(_info.item_type, _info.time);
                break;
            case ItemType.BuffAtkUp10:
                ShopItem_BuffAtkUp10.ins.AddTime(_info.time);
                break;
            case ItemType.SkillCoolDown2:
                ShopItem_SkillCooldown2.ins.AddTime(_info.time);
                break;
        }
        return _list;
    }
    /// <summary>
    /// Grants each reward field of the pack that is above zero and records a Data_Item for every
    /// grant so the caller can display them. Hero pieces come in three stages: a fixed hero, then
    /// guaranteed random heroes by rank, then the remaining pieces drawn from the chance table.
    /// </summary>
    List<Data_Item> GiveItems_Pack(InfoShopPack _info)
    {
        List<Data_Item> _list = new List<Data_Item>();
        if (_info.dungeon_ticket > 0)
        {
            IxvedexReward.GiveItem(ItemType.DungeonTicket, 0, _info.dungeon_ticket);
            Data_Item _ticket = new Data_Item();
            _ticket.itemType = ItemType.DungeonTicket;
            _ticket.count = _info.dungeon_ticket;
            _list.Add(_ticket);
        }
        if(_info.skill_point > 0)
        {
            IxvedexReward.GiveItem(ItemType.SkillPoint, 0, _info.skill_point);
            Data_Item _skillpoint = new Data_Item();
            _skillpoint.itemType = ItemType.SkillPoint;
            _skillpoint.count = _info.skill_point;
            _list.Add(_skillpoint);
        }
        if(_info.gradeup_stone > 0)
        {
            IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, _info.gradeup_stone);
            Data_Item _stone = new Data_Item();
            _stone.itemType = ItemType.GradeUpStone;
            _stone.count = _info.gradeup_stone;
            _list.Add(_stone);
        }
        if(_info.relic_random > 0)
        {
            // One random relic id is picked, and the whole relic_random count is given as that
            // single relic.
            int _rnd = RelicManager.ins.GetRelicRandom();
            IxvedexReward.GiveItem(ItemType.Relic, _rnd, _info.relic_random);
            Data_Item _relic = new Data_Item();
            _relic.itemType = ItemType.Relic;
            _relic.id = _rnd;
            _relic.count = _info.relic_random;
            _list.Add(_relic);
        }
        if(_info.jem > 0)
        {
            IxvedexReward.GiveItem(ItemType.Jem, 0, (BigInt)_info.jem);
            Data_Item _jem = new Data_Item();
            _jem.itemType = ItemType.Jem;
            _jem.id = 0;
            _jem.count = _info.jem;
            _list.Add(_jem);
        }
        // A hero_id of 0 means the pack has no fixed hero, even if hero_count is set.
        if (_info.hero_id != 0 && _info.hero_count > 0)
        {
            IxvedexReward.GiveItem(ItemType.HeroPiece, _info.hero_id, _info.hero_count);
            Data_Item _hero = new Data_Item();
            _hero.itemType = ItemType.HeroPiece;
            _hero.id = _info.hero_id;
            _hero.count = _info.hero_count;
            _hero.rating = 1;
            _list.Add(_hero);
        }

        // Pieces left for chance draws after the guaranteed ones. Example: hero_total 10, with
        // guaranteed counts {2, 1} under nonzero ranks, leaves 7. If the guaranteed counts exceed
        // the total, _total goes negative and the draw loops below run zero times.
        int _total = _info.hero_total;

        for (int i = 0; i < _info.hero_rnd_less_rank.Length; i++)
        {
            // A rank of 0 skips its slot, and its count is not subtracted from _total.
            // hero_rnd_less_count is indexed in step with hero_rnd_less_rank, so it must be at
            // least as long.
            if (0 != _info.hero_rnd_less_rank[i])
            {
                _total -= _info.hero_rnd_less_count[i];
                for (int j = 0; j < _info.hero_rnd_less_count[i]; j++)
                {
                    int _hero_id = IxvedexHero.GetHeroRandomByRank(_info.hero_rnd_less_rank[i]);
                    IxvedexReward.GiveItem(ItemType.HeroPiece, _hero_id, 1);
                    Data_Item _hero = new Data_Item();
                    _hero.itemType = ItemType.HeroPiece;
                    _hero.id = _hero_id;
                    _hero.count = 1;
                    _hero.rating = 1;
                    _list.Add(_hero);
                }
            }
        }

        

        if (_info.hero_rnd_rank.Count > 0)
        {
            //인덱스 10번 'irregular_troup'는 수량만큼 한명의 히어로가 나와야 한다. 
            if (_info.index == 10)
            {
                // Index 10 draws one rank and one hero a single time and repeats that hero for
                // every remaining piece. With _total 5 this gives five entries of the same hero,
                // each with count 1.
                int _index = _info.hero_rnd_chance.GrabIndex();
                int _rank = _info.hero_rnd_rank[_index];
                int _hero_id = IxvedexHero.GetHeroRandomByRank(_rank);
                for (int j = 0; j < _total; j++)
                {
                    IxvedexReward.GiveItem(ItemType.HeroPiece, _hero_id, 1);
                    Data_Item _hero = new Data_Item();
                    _hero.itemType = ItemType.HeroPiece;
                    _hero.id = _hero_id;
                    _hero.count = 1;
                    _hero.rating = 1;
                    _list.Add(_hero);
                }
            }
            else
            {

                // Every other pack draws the rank and the hero again for each piece, so the pieces
                // can differ.
                for (int i = 0; i < _total; i++)
                {
                    int _index = _info.hero_rnd_chance.GrabIndex();
                    int _rank = _info.hero_rnd_rank[_index];
                    int _hero_id = IxvedexHero.GetHeroRandomByRank(_rank);
                    IxvedexReward.GiveItem(ItemType.HeroPiece, _hero_id, 1);
                    Data_Item _hero = new Data_Item();
                    _hero.itemType = ItemType.HeroPiece;
                    _hero.id = _hero_id;
                    _hero.count = 1;
                    _hero.rating = 1;

                    _list.Add(_hero);
                }
            }
        }
        return _list;
    }

    #region _Resources  
    InfoShopResources mInfoShopResource;
    System.Action<PResult> mOnFinishBuyResource;
    PResult mResultBuyResources;
    /// <summary>
    /// Spends jem at once. On failure it shows the message in a yes-only dialog and calls the
    /// callback with the failed result only after the dialog closes. On success it grants the items
    /// and calls back straight away.
    /// </summary>
    public void BuyResources(InfoShopResources _info, System.Action<PResult> _onFinishBuyResource)
    {
        mInfoShopResource = _info;
        mOnFinishBuyResource = _onFinishBuyResource;

        mResultBuyResources = new PResult();

        // Replaces the PResult allocated just above; the callback receives the spend result.
        mResultBuyResources = IxvedexSpend.SpendMoney(ItemType.Jem, mInfoShopResource.cost);
        if (!mResultBuyResources.isSuccess)
        {
            UiAsk.ins.SetInfo_Yes(mResultBuyResources.GetMessage());

            UiAsk.ins.BringIn((eAskResult _askResult) =>
            {
                PResult.Toss(mOnFinishBuyResource, mResultBuyResources);
            });
        }
        else
        {
            BuyResources_GiveItems();
            PResult.Toss(mOnFinishBuyResource, mResultBuyResources);
        }
    }
    void BuyResources_GiveItems()
    {
        Data_Item _type_item = new Data_Item();
        _type_item.itemType = mInfoShopResource.item_type;
        // reward_count is a string and is parsed here, so a value that is not numeric throws. The
        // count is parsed again in the branch below.
        _type_item.count = int.Parse(mInfoShopResource.reward_count);

        // The event count applies only when now is strictly after start_date and strictly before
        // end_date. For example, a start equal to PRealDate.Time gives the normal count. Both
        // dates are parsed with the invariant culture.
        if (System.DateTime.Compare(System.Convert.ToDateTime(mInfoShopResource.start_date, System.Globalization.CultureInfo.InvariantCulture), PRealDate.Time) < 0 &&
            System.DateTime.Compare(System.Convert.ToDateTime(mInfoShopResource.end_date, System.Globalization.CultureInfo.InvariantCulture), PRealDate.Time) > 0)
        {
            _type_item.count = int.Parse(mInfoShopResource.reward_event_count);
        }
        else
        {
            _type_item.count = int.Parse(mInfoShopResource.reward_count);
        }
        IxvedexReward.GiveItem(_type_item.itemType, 0, _type_item.count, false);
        SaveManager.ins.Save();
        List<Data_Item> _list = new List<Data_Item>();
        _list.Add(_type_item);
        UiItemsGet.ins.In_BringIn(_list);
    }
    #endregion


    #region _Auto
    InfoShopAuto mInfoShopAuto;
    System.Action<PResult> mOnFinishBuyAuto;
    PResult mResultBuyAuto;
    /// <summary>
    /// Same flow as BuyResources, but the jem cost comes from cost_value.
    /// </summary>
    public void BuyAuto(InfoShopAuto _info, System.Action<PResult> _onFinish)
    {
        mInfoShopAuto = _info;
        mOnFinishBuyAuto = _onFinish;

        mResultBuyAuto = new PResult();

        mResultBuyAuto = IxvedexSpend.SpendMoney(ItemType.Jem, mInfoShopAuto.cost_value);
        if (!mResultBuyAuto.isSuccess)
        {
            UiAsk.ins.SetInfo_Yes(mResultBuyAuto.GetMessage());
            UiAsk.ins.BringIn((eAskResult _askResult) =>
            {
                PResult.Toss(mOnFinishBuyAuto, mResultBuyAuto);
            });
        }
        else
        {
            BuyAuto_GiveItems();
            PResult.Toss(mOnFinishBuyAuto, mResultBuyAuto);
        }
    }
    void BuyAuto_GiveItems()
    {
        Data_Item _type_item = new Data_Item();
        _type_item.itemType = mInfoShopAuto.item_type;
        // The granted count is the item's time value, so an auto item is given as a duration.
        _type_item.count = mInfoShopAuto.time;

        IxvedexReward.GiveItem(_type_item.itemType, 0, _type_item.count);

        SaveManager.ins.Save();
        List<Data_Item> _list = new List<Data_Item>();
        _list.Add(_type_item);
        UiItemsGet.ins.In_BringIn(_list);
    }
    #endregion

    # region _Cash
    InfoShopJem mInfoShopJem;
    System.Action<PResult> mOnFinishBuyJem;
    PResult mResultBuyJem;
    /// <summary>
    /// Shows the network icon while the store purchase is pending. google_id is the product id, and
    /// the result arrives in BuyJem_BuyProduct_Result.
    /// </summary>
    public void BuyJem(InfoShopJem _info, System.Action<PResult> _onFinishBuyJem)
    {
        mInfoShopJem = _info;
        mOnFinishBuyJem = _onFinishBuyJem;

        mResultBuyJem = new PResult();

        UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20242));
        PUnityInApp.ins.BuyProductID(_info.google_id, BuyJem_BuyProduct_Result);
    }
    /// <summary>
    /// Always hides the network icon. On success the jem are granted before the callback runs. On
    /// failure the callback runs first and then a yes-only dialog shows the message, with no
    /// handler for its answer.
    /// </summary>
    void BuyJem_BuyProduct_Result(PResult _result, bool _what)
    {
        mResultBuyJem = _result;

        UiNetworkIcon.ins.DissMiss();
        if (_result.isSuccess)
        {
            BuyJem_GiveItems();
            if (mOnFinishBuyJem != null)
            {
                mOnFinishBuyJem(mResultBuyJem);
            }
        }
        else
        {
            if (mOnFinishBuyJem != null)
            {
                mOnFinishBuyJem(mResultBuyJem);
            }
            UiAsk.ins.SetInfo_Yes(mResultBuyJem.GetMessage());
            UiAsk.ins.BringIn(null);

        }
    }
    void BuyJem_GiveItems()
    {

        Data_Item _type_item = new Data_Item();
        _type_item.itemType = ItemType.Jem;
        // Same strict event window as the resources purchase, but here the dates are already
        // DateTime values.
        if (System.DateTime.Compare(mInfoShopJem.start_date, PRealDate.Time) < 0 &&
            System.DateTime.Compare(mInfoShopJem.end_date, PRealDate.Time) > 0)
        {
            _type_item.count = mInfoShopJem.reward_event_count;
            IxvedexReward.GiveItem(ItemType.Jem, 0, mInfoShopJem.reward_event_count);
        }
        else
        {
            _type_item.count = mInfoShopJem.reward_count;
            IxvedexReward.GiveItem(ItemType.Jem, 0, mInfoShopJem.reward_count);
        }
        SaveManager.ins.Save();
        List<Data_Item> _list = new List<Data_Item>();
        _list.Add(_type_item);
        UiItemsGet.ins.In_BringIn(_list);
    }
    #endregion

    #region _AdsGold
    System.Action<PResult> mOnFinishBuyAdsGold;
    PResult mResultBuyAdsGold;
    /// <summary>
    /// Checks the gold ad wait through isReadyAds_gold first and then whether a rewarded ad is
    /// loaded. Each failure is sent to the callback with its own message, and no ad is shown.
    /// </summary>
    public void BuyAdsGold(System.Action<PResult> _onFinish)
    {
        mOnFinishBuyAdsGold = _onFinish;

        mResultBuyAdsGold = new PResult();

        if (!DataManager.ins.isReadyAds_gold)
        {
            mResultBuyAdsGold.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20235));
            PResult.Toss(mOnFinishBuyAdsGold, mResultBuyAdsGold);
            return;
        }
        if (PAdsManager.ins.IsReadyRewardedAd())
        {
            // The blind keyed by this gameObject stays up until the ad result handler dismisses
            // it.
            UiSuperBlind.ins.BringIn(gameObject);
            PAdsManager.ins.ShowRewardedAd1(BuyAdsGold_SeeAds_Result);
        }
        else
        {
            mResultBuyAdsGold.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20057));
            PResult.Toss(mOnFinishBuyAdsGold, mResultBuyAdsGold);
        }
    }
    void BuyAdsGold_SeeAds_Result(PResult _r)
    {
        mResultBuyAdsGold = _r;
        UiSuperBlind.ins.DissMiss(gameObject);
        if (mResultBuyAdsGold.isSuccess)
        {
            Data_Item _type_item = new Data_Item();
            _type_item.itemType = ItemType.Gold;
            // A fixed 2,000,000 gold is given per watched ad.
            _type_item.count = new BigInt(2000000);
            IxvedexReward.GiveItem(_type_item.itemType, 0, _type_item.count);
            List<Data_Item> _list = new List<Data_Item>();
            _list.Add(_type_item);
            UiItemsGet.ins.In_BringIn(_list);
            // Recorded only after a successful grant, so a failed or skipped ad does not count as
            // a use.
            DataManager.ins.SetAdsAllowTime_Gold();
        }
        PResult.Toss(mOnFinishBuyAdsGold, mResultBuyAdsGold);
    }
    #endregion

    #region _AbiltiyUp
    InfoShopAbilityUp mInfoShopAbilityUp;
    System.Action<PResult> mOnFinishBuyAbilityUp;
    PResult mResultBuyAbilityUp;
    /// <summary>
    /// An ads cost shows a rewarded ad, and for index 1 it first checks the game speed ad wait. A
    /// jem cost opens the confirmation dialog instead of spending at once. Any other cost_type
    /// returns without calling the callback.
    /// </summary>
    public void BuyAbilityUp(InfoShopAbilityUp _info, System.Action<PResult> _onFinishBuyAbilityUp)
    {
        mInfoShopAbilityUp = _info;
        mOnFinishBuyAbilityUp = _onFinishBuyAbilityUp;

        mResultBuyAbilityUp = new PResult();

        if (_info.cost_type == ItemType.Ads)
        {
            if (_info.index == 1 && !DataManager.ins.isReadyAds_gameSpeed2)
            {
                mResultBuyAbilityUp.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20235));
                PResult.Toss(mOnFinishBuyAbilityUp, mResultBuyAbilityUp);
                return;
            }
            
            if (PAdsManager.ins.IsReadyRewardedAd())
            {
                UiSuperBlind.ins.BringIn(gameObject);
                PAdsManager.ins.ShowRewardedAd1(BuyAbilityUp_SeeAds_Result);
            }
            else
            {
                mResultBuyAbilityUp.SetFail(PResultCode.GAME_ERROR, DicMsg.ToMsg(20057));
                PResult.Toss(mOnFinishBuyAbilityUp, mResultBuyAbilityUp);
                return;
            }
        }
        else if (_info.cost_type == ItemType.Jem)
        {
            UiShopAsk.In_BringIn(UiShopAsk.UpdateType.AbilityUp, mInfoShopAbilityUp, BuyAbilityUp_AskResult);
        }
    }
    /// <summary>
    /// Only YES continues; any other answer returns without calling the callback.
    /// </summary>
    void BuyAbilityUp_AskResult(eAskResult _result)
    {
        if (_result == eAskResult.YES)
        {
            UiSuperBlind.ins.BringIn(gameObject);
            BuyAbilityUp_SpendMoney();
        }
    }
    void BuyAbilityUp_SpendMoney()
    {
        // SpendMoney runs synchronously, so the blind raised in BuyAbilityUp_AskResult is shown
        // and removed within the same call.
        UiSuperBlind.ins.DissMiss(gameObject);
        mResultBuyAbilityUp = IxvedexSpend.SpendMoney(mInfoShopAbilityUp.cost_type, mInfoShopAbilityUp.cost_value);
        if (mResultBuyAbilityUp.isSuccess)
        {
            BuyAbilityUp_GiveItem();
        }
        else
        {
            PResult.Toss(mOnFinishBuyAbilityUp, mResultBuyAbilityUp);
        }
    }
    void BuyAbilityUp_SeeAds_Result(PResult _r)
    {
        UiSuperBlind.ins.DissMiss(gameObject);
        mResultBuyAbilityUp = _r;
        if (mResultBuyAbilityUp.isSuccess)
        {
            BuyAbilityUp_GiveItem();
        }
        else
        {
            PResult.Toss(mOnFinishBuyAbilityUp, mResultBuyAbilityUp);
        }
    }
    void BuyAbilityUp_GiveItem()
    {
        // Forces success before granting, so either payment path reports success to the callback.
        mResultBuyAbilityUp.SetSuccess(null);

        Data_Item _type_item = new Data_Item();
        _type_item.itemType = mInfoShopAbilityUp.item_type;
        // time is cast to int and given as the item count.
        _type_item.count = (int)mInfoShopAbilityUp.time;
        IxvedexReward.GiveItem(_type_item.itemType, 0, _type_item.count);
        SaveManager.ins.Save();
        List<Data_Item> _list = new List<Data_Item>();
        _list.Add(_type_item);
        UiItemsGet.ins.In_BringIn(_list);

        // For index 1, DataManager receives 20 through Set_Ads_GameSpeed2_AllowTime. This is the
        // same item whose ad purchase is gated by isReadyAds_gameSpeed2 above.
        if (mInfoShopAbilityUp.index == 1)
        {
            DataManager.ins.Set_Ads_GameSpeed2_AllowTime(20);
        }

        PResult.Toss(mOnFinishBuyAbilityUp, mResultBuyAbilityUp);
    }
    #endregion



    #region _BuyPack
    /// <summary>
    /// A cash cost goes through the store. A jem cost first checks the free pack offers for index 5
    /// and index 4, and otherwise spends. The free paths grant items without calling
    /// mFinishBuyPack. Any other cost type does nothing.
    /// </summary>
    public void BuyPack(InfoShopPack _info, System.Action<PResult> _onFinishBuyPack)
    {
        mLastBuyPack = _info;
        mFinishBuyPack = _onFinishBuyPack;
        if (_info.costType == ItemType.Cash)
        {
            UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20242));
            PUnityInApp.ins.BuyProductID(_info.google_id, BuyPack_CallBack);
        }
        else if (_info.costType == ItemType.Jem)
        {
            // The free offer is used up and the pack display refreshed before granting, so the
            // next tap on the pack is charged.
            if (_info.index == 5 && DataManager.ins.dataFirstPurchase.hasFreeNormalPack)
            {
                DataManager.ins.dataFirstPurchase.UseFreeNormalPack();
                UiShopPack.ins.UpdateDisplay();
                BuyProduct_GiveItems(_info.index);
            }
            else if (_info.index == 4 && DataManager.ins.HasFree_Package_HeroGet())
            {
                DataManager.ins.UseFree_Package_4_HeroGet();
                UiShopPack.ins.UpdateDisplay();
                BuyProduct_GiveItems(_info.index);
            }
            else
            {
                BuyPack_SpenMoney(_info.index);
            }
        }

    }

    void BuyPack_SpenMoney(int _index)
    {
        // The spend result goes to the callback in both branches. On success the items are granted
        // first.
        PResult _result_spend = IxvedexSpend.SpendMoney(mLastBuyPack.costType, mLastBuyPack.costValue);
        if (!_result_spend.isSuccess)
        {
            if (mFinishBuyPack != null)
            {
                mFinishBuyPack(_result_spend);
            }
            return;
        }
        else
        {
            BuyProduct_GiveItems(_index);
            if (mFinishBuyPack != null)
            {
                mFinishBuyPack(_result_spend);
            }
        }
    }
    /// <summary>
    /// The store callback gets only the result, so the pack index comes from mLastBuyPack, which
    /// BuyPack stored.
    /// </summary>
    void BuyPack_CallBack(PResult _r, bool _what)
    {
        mBuyPackResult = _r;
        UiNetworkIcon.ins.DissMiss();
        if (_r.isSuccess)
        {
            BuyProduct_GiveItems(mLastBuyPack.index);
            if (mFinishBuyPack != null)
            {
                mFinishBuyPack(mBuyPackResult);
            }
        }
        else
        {
            if (mFinishBuyPack != null)
            {
                mFinishBuyPack(mBuyPackResult);
            }
        }
    }

    /// <summary>
    /// Shared by every pack path; BuyPack sets them before any purchase callback can read them.
    /// </summary>
    InfoShopPack mLastBuyPack;
    System.Action<PResult> mFinishBuyPack;
    PResult mBuyPackResult;
    void BuyProduct_GiveItems(int _index)
    {
        // A starter pack is marked as purchased before its items are granted.
        if(StarterPackManager.IsStarterPack(mLastBuyPack))
        {
            StarterPackManager.PuchasedStarterPack();
        }

        List<Data_Item> _list = GiveItems_Pack(mLastBuyPack);
        SaveManager.ins.Save();
        // The event fires after the save. Granted items are shown through UiShop_Open_Panel, which
        // receives the pack index, the item display method and the list, rather than through
        // UiItemsGet directly.
        GameEvent.ins.EventChangedBuyHeroInShop();
        UiShop_Open_Panel.ins.BringIn(_index,UiItemsGet.ins.In_BringIn,_list);
    }
    #endregion

}
