/*
 * Leaderboard popup with Normal, Best and Pvp tabs. In_BringIn shows it and calls UpdateDisplay,
 * which syncs the tab buttons, headers and timer widgets to selectedCategory. It then builds three
 * top rows and three center rows on first use and requests that category's ranking from
 * NetManager2. The matching callback reads the newest static response and writes its first six
 * entries into the rows. Dungeon tab buttons only show a notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiRanking : MonoBehaviour {
    public UIPanel uiPanel;
    public static UiRanking ins { get; private set; }

    public Transform mBody;

    private List<UiRankingItem> listTop = new List<UiRankingItem>();
    private List<UiRankingItem> listCenter = new List<UiRankingItem>();

    [Header( "-메뉴" )]
    public GameObject titleMenuNormal;
    public GameObject titleMenuBest;
    public GameObject titleMenuPvp;

    public GameObject resItme;
    public UIGrid gridTop;
    public UIGrid gripCenter;
    public AntRanking antRankingRemain;
    public AntRanking antBestRankingRemain;
    public AntRanking antRankingPvp;


    [Header( "-버튼 아이템" )]
    public AntOnOff btnNormal;
    public AntOnOff btnBest;
    public AntOnOff btnPvp;
    public AntOnOff btnDungeon;
    public AntOnOff btnDungeon_1;
    public AntOnOff btnDungeon_2;
    public AntOnOff btnDungeon_3;
    public AntOnOff btnDungeon_4;
    /// <summary>
    /// Kept across openings, so the popup reopens on the last chosen tab. This class's code only
    /// ever assigns Normal, Best or Pvp.
    /// </summary>
    public UiRankingCategory selectedCategory = UiRankingCategory.Normal;

    #region # 유니티 콜백
    private void Awake() {
        ins = this;
        mBody.gameObject.SetActive( true );
        // The UIPanel on this object replaces whatever the inspector set, so BackKeyOn uses this
        // panel's depth.
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive( false );
    }

    private void OnDestroy() {
        if ( ins == this ) { ins = null; }
    }
    #endregion

    public void In_BringIn() {
        gameObject.SetActive( true );
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn( uiPanel.depth , BtnClose );
        // Both the back key and a tap on the blind close the popup.
        PUi.ins.BackBlindOn( transform , BtnClose , true );

        UpdateDisplay();
    }

    public void In_DissMiss() {
        PUi.ins.BackBlindOff( transform , true );
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff( BtnClose );
        gameObject.SetActive( false );
        gameObject.SetActive( false );
    }

    public void BtnClose() {
        In_DissMiss();
    }

    private void Update_TitleMenu() {
        PUtil.SetActive( titleMenuNormal , selectedCategory == UiRankingCategory.Normal );
        PUtil.SetActive( titleMenuBest , selectedCategory == UiRankingCategory.Best );
        PUtil.SetActive( titleMenuPvp , selectedCategory == UiRankingCategory.Pvp );
    }

    private void Update_Timer() {
        antRankingRemain.gameObject.SetActive( selectedCategory == UiRankingCategory.Normal );
        antBestRankingRemain.gameObject.SetActive( selectedCategory == UiRankingCategory.Best );
        antRankingPvp.gameObject.SetActive( selectedCategory == UiRankingCategory.Pvp );
    }
    
    #region # 데이터 통신 부분

    /// <summary>
    /// Timers, headers and tab buttons follow selectedCategory, rows are made if missing, and then
    /// the request for that category is sent with the network icon shown. The rows are filled later
    /// in the callback, so UpdateDisplayAll here redraws with whatever data they already hold.
    /// </summary>
    void UpdateDisplay() {
        Update_Timer();
        Update_TitleMenu();

        OffAllWithOut(selectedCategory);

        MakeItem();
        UiNetworkIcon.ins.BringIn( DicMsg.ToMsg( 20143 ) );
        switch ( selectedCategory ) {
            case UiRankingCategory.Normal:
                NetManager2.Get().Request_Ranking2( false , OnResult_Ranking );
                break;
            case UiRankingCategory.Best:
                NetManager2.Get().Request_RankingBest2( OnResult_RankingBest );
                break;
            case UiRankingCategory.Pvp:
                NetManager2.Get().Request_RankingPvp( OnResult_RankingPvp );
                break;
        }
        PUtil.UpdateDisplayAll( transform , 0 );
    }

    private void OnResult_RankingPvp( PResult _a ) {
        // Each callback hides the network icon first, even on failure. A failure shows the server
        // message and leaves the rows unchanged.
        UiNetworkIcon.ins.DissMiss();
        if ( _a.isSuccess == false ) {
            UiAsk.ins.SetInfo_Yes( _a.GetMessage() );
            UiAsk.ins.BringIn( null );
            return;
        }
        PushRankingData();
    }

    private void OnResult_RankingBest( PResult _a ) {
        UiNetworkIcon.ins.DissMiss();
        if ( _a.isSuccess == false ) {
            UiAsk.ins.SetInfo_Yes( _a.GetMessage() );
            UiAsk.ins.BringIn( null );
            return;
        }
        PushRankingData();
    }

    private void OnResult_Ranking( PResult _a ) {
        UiNetworkIcon.ins.DissMiss();
        if ( _a.isSuccess == false ) {
            UiAsk.ins.SetInfo_Yes( _a.GetMessage() );
            UiAsk.ins.BringIn( null );
            return;
        }
        PushRankingData();

        // Only the Normal ranking result goes on to IxvedexETC.TryUserBan, after the rows are
        // filled.
        IxvedexETC.TryUserBan();
    }

    #endregion

    #region # 데이터 갱신시 처리 부분

    private void MakeItem() {
        // The template is moved under mBody and hidden only while it is active, which is no longer
        // the case after the first call.
        if ( resItme.activeSelf ) {
            resItme.transform.SetParent( mBody );
            resItme.SetActive( false );
        }

        // Each grid is filled once with three rows named 0, 1 and 2, then reused for every
        // category.
        if ( listTop.Count == 0 ) {
            for ( int i = 0 ; i < 3 ; i++ ) {
                var temp = Instantiate( resItme , gridTop.transform );
                temp.SetActive( true );
                temp.name = i.ToString();
                var temp2 = temp.GetComponent<UiRankingItem>();
                listTop.Add( temp2 );
            }
            gridTop.Reposition();
        }

        if ( listCenter.Count == 0 ) {
            for ( int i = 0 ; i < 3 ; i++ ) {
                var temp = Instantiate( resItme , gripCenter.transform );
                temp.SetActive( true );
                temp.name = i.ToString();
                var temp2 = temp.GetComponent<UiRankingItem>();
                listCenter.Add( temp2 );
            }
            gripCenter.Reposition();
        }
    }

    /// <summary>
    /// 데이터 갱신되면 Display 갱신시 호출하는 함수
    /// </summary>
    private void PushRankingData() {
        // The source array depends on the tab and is read from the latest static response. Entries
        // a[0..2] fill the top rows and a[3..5] the center rows, so the array must hold at least
        // six entries or the indexing throws.
        Data_RankingBase[] a = null;
        switch ( selectedCategory ) {
            case UiRankingCategory.Normal:
                a = NetManager2.lastest_ServerData_Ranking.listRanking;
                break;
            case UiRankingCategory.Best:
                a = NetManager2.lastest_ServerData_RankingBest.listRankingBest;
                break;
            case UiRankingCategory.Pvp:
                a = NetManager2.response_rankingPvp.listRanking;
                break;
        }

        listTop[0].SetRankData( a[0] );
        listTop[1].SetRankData( a[1] );
        listTop[2].SetRankData( a[2] );

        listCenter[0].SetRankData( a[3] );
        listCenter[1].SetRankData( a[4] );
        listCenter[2].SetRankData( a[5] );

        UpdateItems();
        PUtil.UpdateDisplayAll( transform , 0 );
    }

    private void UpdateItems() {
        foreach ( var item in listTop ) {
            item.UpdateDisplay();
        }
        foreach ( var item in listCenter ) {
            item.UpdateDisplay();
        }
    }
    #endregion

    #region # 버튼 동작
    public void BtnReadyUpdate() {
        UiAsk.ins.SetInfo_Yes( DicMsg.ToMsg(20346 ) );
        UiAsk.ins.BringIn( null );
    }

    /// <summary>
    /// Lights the tab button that matches _category and turns the rest off. With isPvpContentsLock
    /// set, the Pvp button is hidden instead of toggled. btnDungeon lights for any of the four
    /// dungeon categories; for example, Dungeon_2 turns on btnDungeon and btnDungeon_2 only.
    /// </summary>
    private void OffAllWithOut(UiRankingCategory _category ) {
        btnNormal.SetOnOff( _category == UiRankingCategory.Normal );
        btnBest.SetOnOff( _category == UiRankingCategory.Best );
        if (GameSetting.isPvpContentsLock ) {
            btnPvp.gameObject.SetActive( false );
        }else {
            btnPvp.SetOnOff( _category == UiRankingCategory.Pvp );
        }
        if(_category == UiRankingCategory.Dungeon_1 || _category== UiRankingCategory.Dungeon_2 || _category== UiRankingCategory.Dungeon_3 || _category== UiRankingCategory.Dungeon_4 ) {
            btnDungeon.SetOnOff( true );
        }else {
            btnDungeon.SetOnOff( false );
        }
        btnDungeon_1.SetOnOff( _category == UiRankingCategory.Dungeon_1 );
        btnDungeon_2.SetOnOff( _category == UiRankingCategory.Dungeon_2 );
        btnDungeon_3.SetOnOff( _category == UiRankingCategory.Dungeon_3 );
        btnDungeon_4.SetOnOff( _category == UiRankingCategory.Dungeon_4 );
    }

    public void BtnNormalRanking() {
        // Pressing the tab already shown returns early, so no new request is sent.
        if ( selectedCategory == UiRankingCategory.Normal ) { return; }
        antRankingRemain.gameObject.SetActive( true );
        antBestRankingRemain.gameObject.SetActive( false );
        antRankingPvp.gameObject.SetActive( false );
        selectedCategory = UiRankingCategory.Normal;
        UpdateDisplay();
    }

    public void BtnBestRanking() {
        if ( selectedCategory == UiRankingCategory.Best ) { return; }
        antRankingRemain.gameObject.SetActive( false );
        antBestRankingRemain.gameObject.SetActive( true );
        antRankingPvp.gameObject.SetActive( false );
        selectedCategory = UiRankingCategory.Best;
        UpdateDisplay();
    }

    public void BtnPvpRanking() {
        if ( selectedCategory == UiRankingCategory.Pvp ) { return; }
        antRankingRemain.gameObject.SetActive( false );
        antBestRankingRemain.gameObject.SetActive( false );
        antRankingPvp.gameObject.SetActive( true );
        selectedCategory = UiRankingCategory.Pvp;
        UpdateDisplay();
    }

    /// <summary>
    /// Shows a one-button notice. Every dungeon tab button comes here, and none of them changes
    /// selectedCategory or sends a request.
    /// </summary>
    void 베타진행중입니다띄우기() {
        UiAsk.ins.SetInfo_Yes( "베타 버전에서는\n사용할 수 없습니다.");
        UiAsk.ins.BringIn( null );
    }

    public void BtnDungeonRanking() {
        베타진행중입니다띄우기();
    }

    public void BtnDungeonRanking_1() {
        베타진행중입니다띄우기();
    }

    public void BtnDungeonRanking_2() {
        베타진행중입니다띄우기();
    }

    public void BtnDungeonRanking_3() {
        베타진행중입니다띄우기();
    }

    public void BtnDungeonRanking_4() {
        베타진행중입니다띄우기();
    }
    #endregion
}
