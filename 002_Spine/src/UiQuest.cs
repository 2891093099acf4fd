/*
 * Quest list popup. On first open it clones one row per DicQuest.dicData entry with 1-based
 * indexes. Each open then refreshes the rows, reorders them by QuestManager state, and subscribes
 * to quest state changes so that a changed row redraws itself. DissMiss unsubscribes and closes.
 * TryGainAll collects every claimable reward through QuestManager and shows the items in
 * UiItemsGet. UiQuestItem rows carry the index that links them to QuestManager for claim, reset
 * and gem-complete actions.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiQuest : MonoBehaviour {
    private void Awake() {
        ins = this;
        body.gameObject.SetActive( true );
        whiteBlind.SetActive( true );
        gameObject.SetActive( false );
    }

    private void OnDestroy() {
        if ( ins == this ) { ins = null; }
    }

    public static UiQuest ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;

    [Header( "화이트 블라인드" )]
    public GameObject whiteBlind;

    /// <summary>
    /// Tracks whether OnChangedState is attached to GameEvent. Repeated BringIn calls therefore
    /// subscribe once, and DissMiss detaches only what was attached.
    /// </summary>
    private bool mActiveEvent = false;

    public void BringIn() {
        gameObject.SetActive( true );
        PUi.ins.BackKeyOn( uiPanel.depth , BtnClose );
        PUi.ins.PlayAudioUiOpen();
        MakeItems();
        UpdateDisplay();
        ItemSort();
        AddEvent();
    }

    private void AddEvent() {
        if ( mActiveEvent == false ) {
            mActiveEvent = true;
            GameEvent.ins.onQuest_ChangedState += OnChangedState;
        }
    }

    private void RemoveEvent() {
        if ( mActiveEvent == true ) {
            mActiveEvent = false;
            // Detaching is skipped when GameEvent.ins is null, for example once it has been
            // destroyed.
            if ( GameEvent.ins != null ) {
                GameEvent.ins.onQuest_ChangedState -= OnChangedState;
            }
        }
    }
    
    /// <summary>
    /// 퀘스트 상태 변경 이벤트
    /// </summary>
    private void OnChangedState( int _index ) {
        // Only rows whose index equals the changed quest index redraw.
        foreach ( var item in mItems ) {
            if (item.index == _index ) {
                item.UpdateDisplay();
            }
        }
    }

    public void DissMiss() {
        RemoveEvent();

        // The event is always detached, but the back key, audio and hiding run only while the
        // panel is visible. Closing an already hidden panel therefore does nothing more.
        if ( gameObject.activeSelf ) {
            PUi.ins.BackKeyOff( BtnClose );
            PUi.ins.PlayAudioUiClose();
            gameObject.SetActive( false );
        }
    }

    public GameObject resItem;
    public UIGrid grid;
    List<UiQuestItem> mItems;

    void MakeItems() {
        // Rows are built once and reused on later opens. The template is hidden and moved under
        // this object, so it is not one of the grid's children. Each clone gets index 1, 2, 3...
        // in dictionary order and a two-digit name suffix; for example, index 7 adds 07.
        if ( mItems == null || mItems.Count == 0 ) {
            resItem.SetActive( false );
            resItem.transform.SetParent( transform );
            mItems = new List<UiQuestItem>();

            int index = 1;
            foreach ( var item in DicQuest.dicData ) {
                GameObject go = Instantiate( resItem , grid.transform );
                UiQuestItem item2 = go.GetComponent<UiQuestItem>();
                mItems.Add( item2 );
                go.SetActive( true );
                item2.SetIndex( index );
                go.name += string.Format( "{0:00}" , index );
                index++;
            }
            grid.Reposition();
        }
    }

    void UpdateDisplay() {
        foreach ( var item in mItems ) {
            item.UpdateDisplay();
        }
    }

    public void BtnClose() {
        DissMiss();
    }

    /// <summary>
    /// 일괄 수령하기
    /// </summary>
    public void TryGainAll() {
        List<QuestItem> getItems;
        // QUEST_GAIN_NOTHING shows its message and stops. Any other result goes on to list the
        // returned rewards.
        eGameMessage result = QuestManager.ins.TryGainAll( out getItems );
        if ( result == eGameMessage.QUEST_GAIN_NOTHING ) {
            UiAsk.ins.SetInfo_Yes( IxvedexGameMessage.ToMessage( result ) );
            UiAsk.ins.BringIn( null );
            return;
        }

        List<Data_Item> lgi = new List<Data_Item>();

        for ( int i = 0 ; i < getItems.Count ; i++ ) {
            // HeroPiece keeps its reward id and the other three listed types use id 0. Reward
            // types not listed here are left out of the shown items.
            switch ( getItems[i].rewardType ) {
                case ItemType.Jem:
                    lgi.Add( Data_Item.Make( ItemType.Jem , 0 , getItems[i].rewardCount ) );
                    break;
                case ItemType.GradeUpStone:
                    lgi.Add( Data_Item.Make( ItemType.GradeUpStone , 0 , getItems[i].rewardCount ) );
                    break;
                case ItemType.SkillPoint:
                    lgi.Add( Data_Item.Make( ItemType.SkillPoint , 0 , getItems[i].rewardCount ) );
                    break;
                case ItemType.HeroPiece:
                    lgi.Add( Data_Item.Make( ItemType.HeroPiece , getItems[i].rewardId , getItems[i].rewardCount ) );
                    break;
            }
        }

        UiItemsGet.ins.In_BringIn( lgi );
    }

    [Header( "스크롤뷰" )]
    public UIScrollView scrollView;

    /// <summary>
    /// 아이템 정렬
    /// </summary>
    public void ItemSort() {
        List<UiQuestItem> lock_Click = new List<UiQuestItem>();
        List<UiQuestItem> lock_Wait = new List<UiQuestItem>();
        List<UiQuestItem> clean_Wait = new List<UiQuestItem>();

        foreach ( var item in QuestManager.ins.GetQuestItems() ) {
            // Each quest lands in one group by its state, and Null rows stay where they are.
            switch ( item.Value.questState ) {
                case QuestState.Null:
                    break;
                case QuestState.WAIT_RESET:
                    // mItems[index - 1] relies on quest indexes matching the 1-based order
                    // MakeItems used.
                    lock_Wait.Add( mItems[item.Value.index - 1] );
                    break;
                case QuestState.PLAYING:
                    lock_Click.Add( mItems[item.Value.index - 1] );
                    break;
                case QuestState.WAIT_GAIN:
                    clean_Wait.Add( mItems[item.Value.index - 1] );
                    break;
            }
        }

        // SetAsFirstSibling moves a row to the front, so groups moved later end up higher.
        // WAIT_GAIN rows come first, then PLAYING, then WAIT_RESET, then the rest. Inside a group
        // the order reverses; for example, clean_Wait [A, B] ends as B, A.
        for ( int i = 0 ; i < lock_Wait.Count ; i++ ) {
            lock_Wait[i].transform.SetAsFirstSibling();
        }

        for ( int i = 0 ; i < lock_Click.Count ; i++ ) {
            lock_Click[i].transform.SetAsFirstSibling();
        }

        for ( int i = 0 ; i < clean_Wait.Count ; i++ ) {
            clean_Wait[i].transform.SetAsFirstSibling();
        }

        // Sorting is set to None so that Reposition lays rows out in the sibling order just built
        // instead of re-sorting them.
        grid.sorting = UIGrid.Sorting.None;
        grid.Reposition();

        if(scrollView == null ) {
            // When the field is unset, the scroll view is found by its child name under body.
            // ResetPosition then scrolls back to the start of the reordered list.
            scrollView = body.Find( "[52] ScrollView" ).GetComponent<UIScrollView>();
        }

        if(scrollView != null ) {
            scrollView.ResetPosition();
        }
    }
}


public class UiQuestItem : MonoBehaviour {
    public int index { get; private set; }
    public void SetIndex( int _index ) {
        index = _index;
    }

    public void UpdateDisplay() {
        // Redraws through PUtil.UpdateDisplayAll using the quest index that MakeItems set.
        PUtil.UpdateDisplayAll( transform , index );
    }

    public void BtnGainReward() {
        QuestManager.ins.TryGainReward( index );
    }

    public void BtnResetQuest() {
        // Reset and gem completion reach QuestManager only after the player answers Yes; any other
        // answer does nothing.
        UiAsk.ins.SetInfo_YesNo( DicMsg.ToMsg( 20388 ) );
        UiAsk.ins.BringIn( ( _result ) => {
            if ( _result == eAskResult.Yes ) {
                QuestManager.ins.TryResetQuest( index );
            }
        } );
    }

    public void BtnCompleteJem() {
        UiAsk.ins.SetInfo_YesNo( DicMsg.ToMsg( 20389 ) );
        UiAsk.ins.BringIn( ( _result ) => {
            if ( _result == eAskResult.Yes ) {
                QuestManager.ins.TryCompleteJem( index );
            }
        } );
    }
}
