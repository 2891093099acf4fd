/*
 * Shows the offline-reward popup. Callers fill the labels through the Set methods, then call
 * BringIn with three callbacks: one for the normal claim, one for the ad claim and one for the
 * jewel claim. Each claim button runs its own check before it invokes its callback and closes: the
 * ad button checks that an ad is ready, and the jewel button asks for confirmation and checks the
 * balance. Opening registers the back key and the back blind with BtnClose, so backing out takes
 * the normal claim, and DissMissRoutine unregisters both. The rank text is drawn from cached data
 * first and redrawn when a ranking request returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiOfflineReward : MonoBehaviour
{
    public static UiOfflineReward ins { get; private set; }

    private UIPanel uiPanel;
    private Transform mBody;
    private System.Action mBtnNormal;
    private System.Action mBtnAds;
    private System.Action mBtnJem;

    public UILabel lbCurrentRank;
    [Header("오프라인 관련")]
    public UILabel lbOfflineTime;
    private UILabel lbClearStage;

    [Header("골드 관련")]
    public UILabel lbRewardGold;
    private BigInt mRewardGold = new BigInt(0);
    private int mJemForRewardGain;

    // 승급스톤 관련
    private UILabel lbRewardGradeUpStone;

    // 영웅 관련
    private UIScrollView mHeroScrollView;
    private UIGrid mHeroGrid;
    private Transform mWhenNotHeros;
    private GameObject mResItemOfflineHero;
    private List<UiItemOfflineHero> mHoldingUiItemOfflineHeros = new List<UiItemOfflineHero>();
    // 보유 영웅 배열 안에, 분기로 들어가는 처리가 필요하므로 어떤 영웅인지는
    // UiItemOfflineHero 클래스 안에서 판단하여 처리한다.

    void Awake()
    {
        // Body is activated, but then the whole object is hidden, so the popup starts closed with
        // its content ready; BringIn shows it again.
        ins = this;
        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        ins = null;
    }

    public void BringIn(System.Action _btnNormal, System.Action _btnAds, System.Action _btnJem)
    {
        // The callbacks are kept until the next BringIn replaces them; any of them may be null,
        // and each button skips a null one.
        mBtnNormal = _btnNormal;
        mBtnAds = _btnAds;
        mBtnJem = _btnJem;

        gameObject.SetActive(true);
        BringInRoutine();
    }

    public void DissMiss()
    {
        DissMissRoutine();
    }

    public void BtnClose()
    {
        // Closing from the button, the back key or the blind grants the normal reward rather than
        // discarding it.
        BtnGainNormal();
    }

    public void BtnGainNormal()
    {
        if(mBtnNormal != null)
        {
            mBtnNormal();
        }
        DissMiss();
    }

    public void BtnGainByAds()
    {
        if (PAdsManager.ins.IsReadyRewardedAd())
        {
            // The blind stays up while the ad plays, and BtnGainByAds_ShowAds removes it first,
            // whatever the result.
            UiSuperBlind.ins.BringIn(gameObject);
            PAdsManager.ins.ShowRewardedAd1(BtnGainByAds_ShowAds);
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20057));
            UiAsk.ins.BringIn(null);
        }
    }

    private void BtnGainByAds_ShowAds(PResult _result)
    {
        UiSuperBlind.ins.DissMiss(gameObject);
        // On failure the popup stays open with the error shown, so the player can pick another
        // claim.
        if (_result.isSuccess)
        {
            if (mBtnAds != null)
            {
                mBtnAds();
            }
            DissMiss();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }

    public void BtnGainJewel()
    {
        // 보옥을 사용하시겠습니까?
        // (x3, 3시간)
        string message = string.Format(string.Format(DicMsg.ToMsg(20213), mJemForRewardGain), mJemForRewardGain, mRewardGold.ToGameDisplay(), 3);
        // The message above is formatted twice: first the template with only the jewel cost, then
        // the result again with the cost, the gold text and the constant 3.
        UiAsk.ins.SetInfo_OfflineGoldUpByJewel(message, mJemForRewardGain, mRewardGold, 3);
        UiAsk.ins.BringIn(BtnGainJewel_Result);
    }

    private void BtnGainJewel_Result(eAskResult _result)
    {
        if(_result == eAskResult.YES)
        {
            // The balance is checked only after YES. For example, a cost of 50 with 30 jewels
            // opens the shop prompt and mBtnJem is not invoked, while 50 or more invokes it and
            // closes. A NO answer does nothing and leaves the popup open.
            if(DataManager.ins.jewel < mJemForRewardGain)
            {
                UiAsk.ins.SetInfo_LackItemGoShop(eItemType.JEM, mJemForRewardGain);
                UiAsk.ins.BringIn(BtnGainJewel_Result_GoShopResult);
            }
            else
            {
                if (mBtnJem != null)
                {
                    mBtnJem();
                }
                DissMiss();
            }
        }
    }

    private void BtnGainJewel_Result_GoShopResult(eAskResult _result)
    {
        if (_result == eAskResult.YES)
        {
            // Answering YES to the shop prompt only shows a notice; the offline popup stays open.
            UiAsk.ins.SetInfo_Yes("베타 버전에서는\n사용할 수 없습니다.");
            UiAsk.ins.BringIn(null);
        }
    }



    private void BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        // The back key is registered at this panel's depth, and the blind uses the same BtnClose
        // delegate, so DissMissRoutine can remove both with it.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.BackBlindOn(transform, BtnClose, true);
        UpdateDisplay();
    }

    private void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        // The cached rank is shown at once; Request_Ranking redraws it when the server replies.
        Leaf_Message.UpdateAll(transform);
        Update_Ranking();
        Request_Ranking();
    }

    private void Update_Ranking()
    {
        if(!RankingManager.HasRank())
        {
            // Without a rank, "-" fills the rank slot of the same message.
            lbCurrentRank.text = string.Format(DicMsg.ToMsg(20214), "-");
        }
        else
        {
            lbCurrentRank.text = string.Format(DicMsg.ToMsg(20214), RankingManager.playerRank);
        }
    }

    private void Request_Ranking()
    {
        NetManager2.Get().Request_Ranking2(false, delegate (PResult _r2)
        {
            // This runs on the reply whether or not the request succeeded, redrawing the label and
            // then calling TryUserBan.
            Update_Ranking();
            IxvedexETC.TryUserBan();
        });
    }

    // 오프라인 시간
    public void SetOfflineTime(string text)
    {
        lbOfflineTime.text = DicMsg.ToMsg(20053) + text;
    }

    public void SetClearStage(int _stage)
    {
        if(lbClearStage == null)
        {
            // The label is looked up on first use and cached after that.
            lbClearStage = transform.Find("Body/lbDesc_stage").GetComponent<UILabel>();
        }
        lbClearStage.text = DicMsg.ToMsg(20054) + _stage;
    }

    // 획득 골드
    public void SetOfflineRewardGold(BigInt _rewardGold)
    {
        // The stored gold is reused in the jewel confirmation text and dialog.
        mRewardGold = _rewardGold;
        lbRewardGold.text = "+" + _rewardGold.ToGameDisplay();
    }

    // 오프라인 보상 2배를 획득하기 위해 지불할 보옥
    public void SetOfflineRewardGainJem(int _jem)
    {
        // BtnGainJewel shows this cost, and BtnGainJewel_Result checks it against the balance.
        mJemForRewardGain = _jem;
    }

    // 획득한 승급석
    public void SetOfflineReward_GradeUpStone(BigInt _gradeUpStone)
    {
        if(lbRewardGradeUpStone == null)
        {
            lbRewardGradeUpStone = transform.Find("Body/InfoGradeUpStone/lb").GetComponent<UILabel>();
        }
        lbRewardGradeUpStone.text = _gradeUpStone.ToGameDisplay();
    }

    private void ClearHoldingUiItemOfflineHeros()
    {
        for (int i = 0; i < mHoldingUiItemOfflineHeros.Count; i++)
        {
            // DestroyImmediate removes the clones at once, so they are gone before new rows are
            // added to the grid and Reposition runs.
            DestroyImmediate(mHoldingUiItemOfflineHeros[i].gameObject);
        }
        mHoldingUiItemOfflineHeros = new List<UiItemOfflineHero>();
    }

    private void SetOfflineReward_Heros(List<int> _listHeros)
    {
        if(mHeroScrollView == null)
        {
            // The child lookups run only on the first call; later calls reuse the cached
            // references.
            mHeroScrollView = transform.Find("Body/ScrollViewHeros").GetComponent<UIScrollView>();
            mHeroGrid = mHeroScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            mResItemOfflineHero = mHeroGrid.transform.Find("ItemOfflineHero").gameObject;
            // The template row is kept hidden as a clone source; clones start inactive too, which
            // is why each one is activated below.
            mResItemOfflineHero.SetActive(false);
            mWhenNotHeros = transform.Find("Body/WhenNotHeros").GetComponent<Transform>();
        }

        if (_listHeros.Count > 0)
        {
            mWhenNotHeros.gameObject.SetActive(false);
            mHeroScrollView.gameObject.SetActive(true);

            // Old rows are destroyed first, so calling again with a new list replaces the rows
            // rather than appending to them.
            ClearHoldingUiItemOfflineHeros();
            for (int i = 0; i < _listHeros.Count; i++)
            {
                var ins = Instantiate(mResItemOfflineHero, mHeroGrid.transform);
                ins.gameObject.SetActive(true);
                var ui = ins.GetComponent<UiItemOfflineHero>();
                // UiItemOfflineHero decides from the hero id how its row is shown.
                ui.SetHero(_listHeros[i]);
                mHoldingUiItemOfflineHeros.Add(ui);
            }
            // Reposition lays out the new rows, and ResetPosition scrolls the view back to its
            // start.
            mHeroGrid.Reposition();
            mHeroScrollView.ResetPosition();
        }
        else
        {
            mWhenNotHeros.gameObject.SetActive(true);
            mHeroScrollView.gameObject.SetActive(false);
        }
    }
}
