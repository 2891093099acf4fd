/*
 * Shows how many ad skips are left on the HUD. After In_Start subscribes to
 * ShopItem_Auto_SkipAds.onChangedCount, each count change either refreshes the number, switches to
 * OFF when no skips remain, or switches back to ON when skips return. The panel is driven by the
 * count, not by a timer.
 */
using DG.Tweening;
using UnityEngine;

public class UiAuto_SkipAds : MonoBehaviour {

    PFSM fsm;
    bool mActiveEvent;
    public UILabel lbRemain;
    public GameObject blind;
    public Collider2D colBtn;

    #region Brain

    public static UiAuto_SkipAds ins { get; private set; }
    void Awake() {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
    }
    void OnDestroy() {
        RevEvent();
        if (ins == this) {
            ins = null;
        }
    }
    #endregion

    public void In_Start() {
        // Runs once from NONE. It subscribes first, then picks ON or OFF from hasSkipCount.
        if (fsm.currentState == EState.NONE) {
            fsm.ChangeState(EState.START);
            AddEvent();
            if (ShopItem_Auto_SkipAds.ins.hasSkipCount) {
                In_On();
            }
            else {
                In_Off();
            }
        }
    }

    void RevEvent() {
        if (mActiveEvent) {
            mActiveEvent = false;
            if (ShopItem_Auto_SkipAds.ins != null) {
                ShopItem_Auto_SkipAds.ins.onChangedCount -= OnChangedSkipCount;
            }
        }
    }
    void AddEvent() {
        if (!mActiveEvent) {
            mActiveEvent = true;
            ShopItem_Auto_SkipAds.ins.onChangedCount += OnChangedSkipCount;
        }
    }

    void OnChangedSkipCount() {
        // In ON, a change refreshes the label or switches to OFF when hasSkipCount is false. In
        // any other state, only a nonzero count changes anything.
        if (fsm.currentState == EState.ON) {
            if (ShopItem_Auto_SkipAds.ins.hasSkipCount) {
                Update_SkipCount();
            }
            else {
                In_Off();
            }
        }
        else {
            if (ShopItem_Auto_SkipAds.ins.hasSkipCount) {
                In_On();
            }
        }
    }

    #region UiState
    void In_Off() {
        if (fsm.currentState == EState.START || fsm.currentState == EState.ON) {
            fsm.ChangeState(EState.OFF);
            Update_Disable();
        }
    }
    void In_On() {
        if (fsm.currentState == EState.START || fsm.currentState == EState.OFF) {
            fsm.ChangeState(EState.ON, Out_On);
            Update_Enable();
        }
    }

    /// <summary>
    /// OFF enables the collider so a tap opens the shop, and shows message 20359.
    /// </summary>
    void Update_Disable() {
        colBtn.enabled = true;
        blind.SetActive(true);
        lbRemain.text = DicMsg.ToMsg(20359);
    }
    void Update_Enable() {
        // The collider is disabled while skips remain, so taps are ignored.
        colBtn.enabled = false;
        blind.SetActive(false);
        Update_SkipCount();
    }
    void Update_SkipCount() {
        // Fills the Msg.COUNT_LOOP template with the current skipCount.
        lbRemain.text = string.Format(DicMsg.ToMsg(Msg.COUNT_LOOP), ShopItem_Auto_SkipAds.ins.skipCount);
    }
    void Out_On() {
        StopAllCoroutines();
    }
    #endregion

    public void BtnHit() {
        // 상점의 자동 스킵 광고 구매 안했을시 상점의 자동 스킵 광고 창으로 이동
        if (!ShopItem_Auto_SkipAds.ins.hasSkipCount) {
            UiShop.currentMenuType = UiShopMenuType.Auto;
            UiShop.In_BringIn();
        }
    }
}
