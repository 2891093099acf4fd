/*
 * Shows the automatic single-battle item on the HUD. After In_Start subscribes to
 * ShopItem_Auto_SingleBattle's start and end events, a PFSM moves between ON (showing the
 * remaining time every 0.9 real seconds) and OFF (showing the blind and message 20358). Taps open
 * the shop only while the item is not running.
 */
using System.Collections;
using UnityEngine;

public class UiAuto_SingleBattle : MonoBehaviour {

    PFSM fsm;
    bool mActiveEvent;
    public UILabel lbRemain;
    public GameObject blind;
    public Collider2D colBtn;

    #region Brain

    public static UiAuto_SingleBattle ins { get; private set; }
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
        // Runs once from NONE. Later start and end events go through OnStart_Item and OnEnd_Item.
        if (fsm.currentState == EState.NONE) {
            fsm.ChangeState(EState.START);
            AddEvent();
            if (ShopItem_Auto_SingleBattle.ins.isPlaying) {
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
            if (ShopItem_Auto_SingleBattle.ins != null) {
                ShopItem_Auto_SingleBattle.ins.onStart -= OnStart_Item;
                ShopItem_Auto_SingleBattle.ins.onEnd -= OnEnd_Item;
            }
        }
    }
    /// <summary>
    /// Needs ShopItem_Auto_SingleBattle.ins to exist. The flag keeps the handlers from being added
    /// twice.
    /// </summary>
    void AddEvent() {
        if (!mActiveEvent) {
            mActiveEvent = true;
            ShopItem_Auto_SingleBattle.ins.onStart += OnStart_Item;
            ShopItem_Auto_SingleBattle.ins.onEnd += OnEnd_Item;
        }
    }

    void OnStart_Item() {
        In_On();
    }
    void OnEnd_Item() {
        In_Off();
    }

    #region UiState
    void In_Off() {
        // Allowed from START or ON, so a repeated end event is ignored.
        if (fsm.currentState == EState.START || fsm.currentState == EState.ON) {
            fsm.ChangeState(EState.OFF);
            Update_Disable();
        }
    }
    void In_On() {
        // Allowed from START or OFF, so a second start event does not start a second timer
        // coroutine.
        if (fsm.currentState == EState.START || fsm.currentState == EState.OFF) {
            // Out_On is handed to ChangeState with ON and stops the endless timer coroutine.
            fsm.ChangeState(EState.ON, Out_On);
            Update_Enable();
            StartCoroutine(Co_UpdateRemainTime());
        }
    }

    IEnumerator Co_UpdateRemainTime() {
        while (true) {
            lbRemain.text = PUtil.FloatToHourMinSec(ShopItem_Auto_SingleBattle.ins.remainTime);
            yield return new WaitForSecondsRealtime(0.9f);
        }
    }

    void Update_Disable() {
        // OFF turns the collider on so BtnHit can send the player to the shop.
        colBtn.enabled = true;
        blind.SetActive(true);
        lbRemain.text = DicMsg.ToMsg(20358);
    }
    void Update_Enable() {
        // While running, the collider is off, so the button cannot be tapped.
        colBtn.enabled = false;
        blind.SetActive(false);
    }
    void Out_On() {
        StopAllCoroutines();
    }
    #endregion

    public void BtnHit() {
        // 상점의 자동보상 구매 안했을시 상점의 자동보상 창으로 이동
        if (!ShopItem_Auto_SingleBattle.ins.isPlaying) {
            UiShop.currentMenuType = UiShopMenuType.Auto;
            UiShop.In_BringIn();
        }
    }
}
