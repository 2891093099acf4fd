/*
 * Shows the automatic level-up item on the battle HUD and cycles its level-up target. A PFSM
 * tracks the panel as START, BRING_IN (item running) or DISS_MISS (item not running). In_Start
 * must be called once to subscribe to ShopItem_Auto_LevelUp's start and end events and to choose
 * the first state. While running, a coroutine refreshes the remaining time, and taps cycle
 * Auto_type through OFF, CASTLE, HERO and ON. Update_Enable draws the same look per Auto_type that
 * BtnHit sets.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UiAuto_Levelup : MonoBehaviour {

    public UILabel lbOnOffToggle;
    public AUTO_LEVELUP_TYPE Auto_type;
    public UISprite AutoLvUpIcon;
    public bool isPause;
    PFSM fsm;
    bool mActiveEvent;
    public GameObject blind;
    public Collider2D colBtn;
    public UILabel lbRemain;
    #region Brain
    public static UiAuto_Levelup ins { get; private set; }
    void Awake() {
        // The PFSM is added at runtime, so it is available to In_Start and the state methods only
        // after Awake.
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
        AutoLvUpIcon.spriteName = "battle_bot_ic_lvup_all_disable";
    }
    void OnDestroy() {
        RevEvent();
        if (ins == this) {
            ins = null;
        }
    }

    /// <summary>
    /// mActiveEvent keeps unsubscribing to a single pass. The null check covers a shop item that
    /// was destroyed before this panel.
    /// </summary>
    void RevEvent() {
        if (mActiveEvent) {
            mActiveEvent = false;
            if (ShopItem_Auto_LevelUp.ins != null) {
                ShopItem_Auto_LevelUp.ins.onStart -= OnStart_Item;
                ShopItem_Auto_LevelUp.ins.onEnd -= OnEnd_Item;
                ShopItem_Auto_LevelUp.ins.onPause -= OnPause_Item;
            }
        }
    }
    /// <summary>
    /// Dereferences ShopItem_Auto_LevelUp.ins without a check, so the shop item must exist when
    /// In_Start runs. The flag stops a second call from adding duplicate handlers.
    /// </summary>
    void AddEvent() {
        if (!mActiveEvent) {
            mActiveEvent = true;
            ShopItem_Auto_LevelUp.ins.onStart += OnStart_Item;
            ShopItem_Auto_LevelUp.ins.onEnd += OnEnd_Item;
            ShopItem_Auto_LevelUp.ins.onPause += OnPause_Item;
        }
    }

    void OnStart_Item() {
        In_BringIn();
    }
    void OnPause_Item() {
    }
    void OnEnd_Item() {
        In_DissMiss();
    }

    #endregion

    public void BtnHit() {
        // 상점의 자동레벨업 구매 안했을시 상점의 자동레벨업 창으로 이동
        if (!ShopItem_Auto_LevelUp.ins.isPlaying) {
            UiShop.currentMenuType = UiShopMenuType.Auto;
            UiShop.In_BringIn();
        }
        else {
            // Cycles OFF → CASTLE → HERO → ON → OFF, one step per tap. ON is labelled "ALL", and
            // only OFF shows the blind.
            switch (Auto_type) {
                case AUTO_LEVELUP_TYPE.OFF:
                    Auto_type = AUTO_LEVELUP_TYPE.CASTLE;
                    lbOnOffToggle.text = "CASTLE";
                    lbOnOffToggle.color = Color.cyan;
                    AutoLvUpIcon.spriteName = "item_ic_autolvup_castle_active";
                    blind.SetActive(false);
                    break;

                case AUTO_LEVELUP_TYPE.CASTLE:
                    Auto_type = AUTO_LEVELUP_TYPE.HERO;
                    lbOnOffToggle.text = "HERO";
                    lbOnOffToggle.color = Color.yellow;
                    AutoLvUpIcon.spriteName = "battle_bot_ic_lvup_all_active";
                    blind.SetActive(false);
                    break;

                case AUTO_LEVELUP_TYPE.HERO:
                    Auto_type = AUTO_LEVELUP_TYPE.ON;
                    lbOnOffToggle.text = "ALL";
                    lbOnOffToggle.color = Color.green;
                    AutoLvUpIcon.spriteName = "item_ic_autolvup_all_active";
                    blind.SetActive(false);
                    break;

                case AUTO_LEVELUP_TYPE.ON:
                    Auto_type = AUTO_LEVELUP_TYPE.OFF;
                    lbOnOffToggle.text = "OFF";
                    lbOnOffToggle.color = Color.red;
                    AutoLvUpIcon.spriteName = "battle_bot_ic_lvup_all_disable";
                    blind.SetActive(true);
                    break;

                default:
                    break;
            }
        }   
    }
    #region UiState
    /// <summary>
    /// Runs only from NONE, so later calls do nothing. It subscribes first and then matches the
    /// item's current isPlaying.
    /// </summary>
    public void In_Start() {
        if (fsm.currentState == EState.NONE) {
            fsm.ChangeState(EState.START);
            AddEvent();
            if (ShopItem_Auto_LevelUp.ins.isPlaying) {
                In_BringIn();
            }
            else {
                In_DissMiss();
            }
        }
    }

    void UpdateDisplay() {
    }

    public void In_BringIn() {
        // Allowed from START or DISS_MISS, so a second start event while already in BRING_IN
        // starts no second timer coroutine.
        if (fsm.currentState == EState.START || fsm.currentState == EState.DISS_MISS) {
            // Out_BringIn is handed to ChangeState with BRING_IN and stops the timer coroutine,
            // which never ends by itself.
            fsm.ChangeState(EState.BRING_IN, Out_BringIn);
            Update_Enable();
            StartCoroutine(Co_UpdateRemainTime());
        }
    }
    public void In_DissMiss() {
        // Allowed from START or BRING_IN, so a repeated end event does nothing.
        if (fsm.currentState == EState.BRING_IN || fsm.currentState == EState.START) {
            fsm.ChangeState(EState.DISS_MISS);
            Update_Disable();
        }
    }
    #endregion
    void Update_Disable() {
        // The collider is enabled here so a tap can still reach BtnHit and open the shop.
        colBtn.enabled = true;
        blind.SetActive(true);
        lbRemain.text = DicMsg.ToMsg(20357);
        lbOnOffToggle.gameObject.SetActive(false);
    }
    void Update_Enable() {
        blind.SetActive(false);
        lbOnOffToggle.gameObject.SetActive(true);

        switch (Auto_type) {
            case AUTO_LEVELUP_TYPE.OFF:
                lbOnOffToggle.text = "OFF";
                lbOnOffToggle.color = Color.red;
                blind.SetActive(true);
                AutoLvUpIcon.spriteName = "battle_bot_ic_lvup_all_disable";
                break;

            case AUTO_LEVELUP_TYPE.CASTLE:
                lbOnOffToggle.text = "CASTLE";
                lbOnOffToggle.color = Color.cyan;
                AutoLvUpIcon.spriteName = "item_ic_autolvup_castle_active";
                blind.SetActive(false);
                break;

            case AUTO_LEVELUP_TYPE.HERO:
                lbOnOffToggle.text = "HERO";
                lbOnOffToggle.color = Color.yellow;
                AutoLvUpIcon.spriteName = "battle_bot_ic_lvup_all_active";
                blind.SetActive(false);
                break;

            case AUTO_LEVELUP_TYPE.ON:
                lbOnOffToggle.text = "ALL";
                lbOnOffToggle.color = Color.green;
                AutoLvUpIcon.spriteName = "item_ic_autolvup_all_active";
                blind.SetActive(false);
                break;

            default:
                break;
        }
    }

    IEnumerator Co_UpdateRemainTime() {
        while (true) {
            // WaitForSecondsRealtime below ignores Time.timeScale, so the label updates on a 0.9 s
            // wall-clock tick at any game speed.
            lbRemain.text = PUtil.FloatToHourMinSec(ShopItem_Auto_LevelUp.ins.remainTime);
            if(Auto_type == AUTO_LEVELUP_TYPE.ON) {
                // While Auto_type is ON, PlusEndTime(0.9f) is called on the countdown once per
                // tick, the same amount as the wait.
                ShopItem_Auto_LevelUp.ins.GetCountDown().PlusEndTime(0.9f);
            }
            yield return new WaitForSecondsRealtime(0.9f);
        }
    }

    void Out_BringIn() {
        StopAllCoroutines();
    }
}
