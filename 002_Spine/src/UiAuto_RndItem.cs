/*
 * Shows the automatic random-item reward button and its timer. A PFSM moves between START,
 * SHOPITEM_AUTO_HASPRESENT, ON and OFF. In_Start sets the first state from ShopItem_Auto_RndItem,
 * and after that OnChangedState follows the item's onChangedState event. Tapping the button either
 * collects a waiting present or opens the shop when the item is off.
 */
using System.Collections;
using UnityEngine;

public class UiAuto_RndItem : MonoBehaviour {

    PFSM fsm;
    public GameObject btnGain;
    public GameObject blind;
    public UILabel lbTime;
    bool mActiveEvent;

    #region Brain

    public static UiAuto_RndItem ins { get; private set; }
    void Awake() {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
    }
    void OnDestroy() {
        // ForceOut runs before unsubscribing, on the PFSM created in Awake.
        fsm.ForceOut();
        RevEvent();
        if (ins == this) {
            ins = null;
        }
    }
    #endregion

    #region UiState
    public void In_Start() {
        if (fsm.currentState == EState.NONE) {
            fsm.ChangeState(EState.START);
            AddEvent();
            // A waiting present takes priority over the on/off state.
            if (ShopItem_Auto_RndItem.ins.hasPresent) {
                In_HasPresnet();
            }
            else if (ShopItem_Auto_RndItem.ins.isOn) {
                In_On();
            }
            else {
                In_Off();
            }
        }
    }

    void In_HasPresnet() {
        if (fsm.currentState == EState.START || fsm.currentState == EState.ON || fsm.currentState == EState.OFF) {
            fsm.ChangeState(EState.SHOPITEM_AUTO_HASPRESENT, Out_HasPresent);
            Update_HasPresent();
            // The timer runs in the present state only while the item is on. When it is off,
            // Update_HasPresent shows a fixed message instead.
            if (ShopItem_Auto_RndItem.ins.isOn) {
                StartCoroutine(Co_UpdateRemainTime());
            }
        }
    }
    void Out_HasPresent() {
        StopAllCoroutines();
    }
    void Update_HasPresent() {
        btnGain.SetActive(true);
        blind.SetActive(false);
        if (ShopItem_Auto_RndItem.ins.isOn) {
            lbTime.gameObject.SetActive(true);
        }
        else {
            // When the item is off, only the text changes; lbTime's active state is left as it
            // was.
            lbTime.text = DicMsg.ToMsg(20360);
        }
    }
    void Update_On() {
        // btnGain follows hasPresent, so a present stays collectable in the ON state too.
        if (ShopItem_Auto_RndItem.ins.hasPresent) {
            btnGain.SetActive(true);
        }
        else {
            btnGain.SetActive(false);
        }
        blind.SetActive(false);
        lbTime.gameObject.SetActive(true);
    }
    void Update_Off() {
        if (ShopItem_Auto_RndItem.ins.hasPresent) {
            btnGain.SetActive(true);
        }
        else {
            btnGain.SetActive(false);
        }
        // Unlike ON, OFF shows the blind and replaces the timer text with message 20360.
        blind.SetActive(true);
        lbTime.gameObject.SetActive(true);
        lbTime.text = DicMsg.ToMsg(20360);
    }
    void In_On() {
        // Entering ON from SHOPITEM_AUTO_HASPRESENT is allowed, which lets OnChangedState move off
        // the present state while btnGain stays visible.
        if (fsm.currentState == EState.START || fsm.currentState == EState.SHOPITEM_AUTO_HASPRESENT || fsm.currentState == EState.OFF) {
            fsm.ChangeState(EState.ON, Out_On);
            Update_On();
            StartCoroutine(Co_UpdateRemainTime());
        }
    }
    void Out_On() {
        StopAllCoroutines();
    }
    IEnumerator Co_UpdateRemainTime() {
        while (true) {
            // Refreshes every 0.9 s of real time until Out_On or Out_HasPresent stops it.
            lbTime.text = PUtil.FloatToHourMinSec(ShopItem_Auto_RndItem.ins.remainTime);
            yield return new WaitForSecondsRealtime(0.9f);
        }
    }
    void In_Off() {
        if (fsm.currentState == EState.START || fsm.currentState == EState.SHOPITEM_AUTO_HASPRESENT || fsm.currentState == EState.ON) {
            fsm.ChangeState(EState.OFF);
            Update_Off();
        }
    }
    #endregion
    #region Event
    void RevEvent() {
        if (mActiveEvent) {
            mActiveEvent = false;
            if (ShopItem_Auto_RndItem.ins != null) {
                ShopItem_Auto_RndItem.ins.onChangedState -= OnChangedState;
            }
        }
    }
    void AddEvent() {
        if (!mActiveEvent) {
            mActiveEvent = true;
            ShopItem_Auto_RndItem.ins.onChangedState += OnChangedState;
        }
    }
    void OnChangedState() {
        // Checked in priority order: present, then on, then off. Example: with hasPresent and isOn
        // both true while already in SHOPITEM_AUTO_HASPRESENT, the first branch is skipped and
        // In_On runs.
        if (ShopItem_Auto_RndItem.ins.hasPresent && fsm.currentState != EState.SHOPITEM_AUTO_HASPRESENT) {
            // 선물상자가 있지만 기획요청사항에 의해 자동획득 및 OFF시에도 노출되도록 수정
            In_HasPresnet();
        }
        else if (ShopItem_Auto_RndItem.ins.isOn && fsm.currentState != EState.ON) {
            In_On();
        }
        else if (!ShopItem_Auto_RndItem.ins.isOn && fsm.currentState != EState.OFF) {
            In_Off();
        }
    }
    #endregion

    public void BtnHit() {        
        // 1. 선물로 활성화된 아이템이 있을때 클릭시, 획득, 
        if (ShopItem_Auto_RndItem.ins.hasPresent) {
            ShopItem_Auto_RndItem.ins.GainPresent();
        }
        // 아이템 꺼져있는경우 
        else if(ShopItem_Auto_RndItem.ins.isOn == false) {
            // 상점의 자동 보상 구매 안했을시 상점의 자동 보상 창으로 이동
            UiShop.currentMenuType = UiShopMenuType.Auto;
            UiShop.In_BringIn();
        }
    }
}
