/*
 * One button component whose OnClick sends the click to a UI screen or action chosen by the action
 * field. Many cases check a GameLock lock first and do nothing while it is locked. Only the
 * ChangeGameSpeed button has setup: Start subscribes to GameSpeed.onChanged to keep its "x" label
 * current, and OnDestroy unsubscribes.
 */
using DG.Tweening;
using UnityEngine;

public class UiBtn : MonoBehaviour {

    public EUiBtn action;    
    public UILabel lbText;
    public UISprite stIcon;

    bool mActiveEventGameTimeSpeed;

    void Start () {
		// Only ChangeGameSpeed needs setup; all other actions work straight from OnClick.
		switch(action) {
            case EUiBtn.ChangeGameSpeed: Init_GameTimeSpeed(); break;
        }
	}

    public void OnClick() {
        switch (action) {
            case EUiBtn.Null:
                break;
            case EUiBtn.ChangeGameSpeed:
            {
                // A top-button lock ends the click before any speed or shop logic.
                if(GameLock.ins.lock_ui_topButtons.isLock) {
                    break;
                }

                // 2배속 버프 또는 종합형 버프를 가지고 있는 경우에만 배속버튼이 활용 된다.                    
                if (GameSpeed.ins.HasSpeedUpItem()) {
                    // 가지고 있는 경우 배속 버튼 활성화
                    BtnChangeGameSpeed();
                }
                else {
                    // 가지고 있지 않은 경우 상점으로 이동
                    if(GameInfo.gameMode == eGameMode.NORMAL) {
                        {
                            UiShop.currentMenuType = UiShopMenuType.AbilityUp;
                            UiShop.In_BringIn();
                        }
                    }
                }       
            }
            break;
            case EUiBtn.ReBirth: if (!GameLock.ins.lock_rebirth.isLock) this.BtnTryRebirth();break;
            case EUiBtn.DebugValue: UiDebug.ins.BringIn(); break;
            case EUiBtn.NaverCafe:
                BtnNaverCafe();
                break;
            case EUiBtn.ACHIEVEMENT: if (!GameLock.ins.lock_ui_topButtons.isLock) UiAchievements.In_BringIn(); break;
            case EUiBtn.BringIn_UiHeroPieces:
                if (!GameLock.ins.lock_ui_btnDogam.isLock)
                {
                    UiHeroPieces.ins.BringIn();
                    // Opening the pieces screen also clears the new-item mark on its HUD button.
                    UiBtnPiece.ins.HideNewMark();
                }
                break;
            case EUiBtn.Dungeon: if (!GameLock.ins.lock_ui_topButtons.isLock) UiDungeon.ins.BringIn(); break;
            case EUiBtn.Dungeon_Exit:
                DungeonScene.ins.TryExit();
            break;
            case EUiBtn.Pvp_Exit:
                PvPScene.ins.TryExit();
                break;
            case EUiBtn.Option: if (!GameLock.ins.lock_ui_topButtons.isLock) UiOption.ins.BringIn(); break;
            case EUiBtn.Shop: UiShop.In_BringIn(); break;
            case EUiBtn.Ranking: if (!GameLock.ins.lock_ui_topButtons.isLock) UiRanking.ins.In_BringIn(); break;
            case EUiBtn.ONE_STORE_BETA_SURVEY:
                {
                    // If the survey cannot open, a yes-only dialog with message 20273 is shown
                    // instead.
                    if(IxvedexOneStoreBeta.canSurvey) {
                        IxvedexOneStoreBeta.OpenSurvey();
                    }
                    else {
                        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20273));
                        UiAsk.ins.BringIn(null);
                    }                
                }
                break;
            case EUiBtn.RELIC_SHOW:
                 if(!GameLock.ins.lock_ui_btnDogam.isLock) {
                    UiRelic.ins.BringIn();
                 }
                break;
            case EUiBtn.QuestShow:
                 if(!GameLock.ins.lock_ui_btnDogam.isLock) {
                    UiQuest.ins.BringIn();
                 }
                break;
            case EUiBtn.Expedition:
                UiExpedition.ins.BringIn();
                break;
            case EUiBtn.ShopResource:
                UiShop.currentMenuType = UiShopMenuType.Resource;
                UiShop.In_BringIn(); 
                break;            
            case EUiBtn.ShopJem:
                UiShop.currentMenuType = UiShopMenuType.Jem;
                UiShop.In_BringIn(); 
                break;      
            case EUiBtn.PvP:
                GameScene.ins.Try_IntoPvP();
                break;
            case EUiBtn.ATTEND_CHECK:
                UiLoginReward.ins.In_BringIn(true);
                break;
            default:
                break;
        }
    }

    

    void ShowMessage_LockByTutorial() {
        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20031));
        UiAsk.ins.BringIn(null);
    }

    void OnDestroy() {
        switch (action) {
            case EUiBtn.ChangeGameSpeed: RevEvent_GameTimeSpeed(); break;
        }
    }

    void OnChangedGameSpeed() {
        Update_GameTimeSpeed();
    }

    void Init_GameTimeSpeed() {
        AddEvent_GameTimeSpeed();
        Update_GameTimeSpeed();
    }

    void AddEvent_GameTimeSpeed() {
        // If GameSpeed.ins is still null at Start, no subscription is made and the flag stays
        // false.
        if(!mActiveEventGameTimeSpeed && GameSpeed.ins != null) {
            mActiveEventGameTimeSpeed = true;
            GameSpeed.ins.onChanged += OnChangedGameSpeed;
        }
    }

    void RevEvent_GameTimeSpeed() {
        if (mActiveEventGameTimeSpeed && GameSpeed.ins != null) {
            // The flag is cleared even when GameSpeed is already gone, so a later AddEvent can
            // subscribe again.
            GameSpeed.ins.onChanged -= OnChangedGameSpeed;
        }
        mActiveEventGameTimeSpeed = false;
    }

    void BtnChangeGameSpeed() {
        GameSpeed.ins.ChangeSpeedToggle();
    }
    void BtnTryRebirth() {
        IxvedexRebirth.ins.TryRebirth();
    }

    void Update_GameTimeSpeed() {
        if (GameSpeed.ins == null) {
            return;
        }
        // Example: a displaySpeed of 2 gives the label "x2".
        lbText.text = "x" + GameSpeed.ins.displaySpeed;
    }
    void BtnNaverCafe() {
    }
}
