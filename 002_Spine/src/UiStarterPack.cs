/*
 * Shows the starter pack offer. The prefab is loaded under the UI root on demand, moved between
 * BRING_IN and DISS_MISS states by a PFSM, and destroyed when closed. In_BringIn creates the
 * single instance, counts the showing and opens it, and UpdateDisplay fills the reward amounts
 * from DicShopPack and the price from DicProduct according to the language. The back key, the back
 * blind, the close button, never-show and a successful purchase all close it the same way: the
 * blind and back key are released, the object is destroyed, the statics are cleared, and then the
 * caller's callback runs.
 */
using UnityEngine;
using System;

public class UiStarterPack : MonoBehaviour
{
    // body
    public UIPanel uiPanel;
    public Transform body;
    private PFSM fsm;
    /// <summary>
    /// Callback given to In_BringIn; it runs at the end of Co_DissMiss, after the object is
    /// destroyed.
    /// </summary>
    private Action mOnDissMiss;
    public UILabel lbDungeonTicket;
    public UILabel lbSkillPoint;
    public UILabel lbGradeUpStone;
    public UILabel lbJem;
    public UILabel lbCost;

    // 프로젝트 공용
    // 싱글턴
    public static UiStarterPack ins
    {
        get; private set;
    }
    // 프로젝트(볼륨보드 및 화면에서 사용함)
    public static bool hasBody { get; private set; }

    // 글로벌
    // 시작시 스타터팩 노출 횟수
    public static int showCount { get; private set; }

    private void Awake()
    {
        ins = this;

        fsm = gameObject.AddComponent<PFSM>();

        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public static void In_BringIn(Action _onDissMiss)
    {
        // Does nothing while an instance exists, so repeated calls neither stack panels, raise
        // showCount nor replace the callback.
        if (ins == null)
        {
            GameObject goUi = Instantiate(Resources.Load<GameObject>("ui/UiStarterPack"), PUiRoot.ins.transform);
            ins = goUi.GetComponent<UiStarterPack>();
            hasBody = true;
            // Static count of showings; nothing in this class resets it.
            showCount++;
            ins.In_BringIn_(_onDissMiss);
        }
    }

    /// <summary>
    /// ChangeState runs first and preState then holds the state that was left, so the panel opens
    /// only when coming from NULL or DISS_MISS.
    /// </summary>
    private void In_BringIn_(Action _onDissMiss)
    {
        // 상태전환
        fsm.ChangeState(EState.BRING_IN);

        // 프로세스
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                gameObject.SetActive(true);
                mOnDissMiss = _onDissMiss;
                Co_BringIn();
                break;
            default:
                break;
        }
    }
    private void Co_BringIn()
    {
        PUi.ins.PlayAudioUiOpen();

        // The back key and the back blind both route to BtnClose; the key handler is registered
        // with this panel's depth.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        PUi.ins.BackBlindOn(transform, BtnClose);

        UpdateDisplay();
    }
    public void BtnClose()
    {
        In_DissMiss();
    }

    //
    // 모양
    //
    private void UpdateDisplay()
    {
        // 화면 갱신
        InfoShopPack InfoPack = DicShopPack.GetStarterPack();

        // 지급 아이템
        lbDungeonTicket.text = InfoPack.dungeon_ticket.ToString();
        lbSkillPoint.text = InfoPack.skill_point.ToString();
        lbGradeUpStone.text = InfoPack.gradeup_stone.ToString();
        lbJem.text = InfoPack.jem.ToString();

        // 비용
        InfoProduct InfoProduct = DicProduct.dicData[InfoPack.google_id];
        // The price uses cost_kr for Korean and cost_us for English and every other language, from
        // the product found under the pack's google_id.
        switch (GameBase.e_LANGUAGE_TYPE)
        {
            case E_LANGUAGE_TYPE.KR:
                lbCost.text = PUtil.ToMoney(InfoProduct.cost_kr);
                break;
            case E_LANGUAGE_TYPE.EN:
                lbCost.text = PUtil.ToMoney(InfoProduct.cost_us);
                break;
            default:
                lbCost.text = PUtil.ToMoney(InfoProduct.cost_us);
                break;
        }
    }
    
    // 프로세스
    public void In_DissMiss()
    {
        // Co_DissMiss runs only when leaving BRING_IN, so a repeated close call after the panel
        // has closed is ignored.
        fsm.ChangeState(EState.DISS_MISS);
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                Co_DissMiss();
                break;
            default:
                break;
        }
    }
    private void Co_DissMiss()
    {
        PUi.ins.BackBlindOff(transform);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
        // The blind and back key are released before the immediate destroy; the statics are
        // cleared and unused assets unloaded before the callback runs, so the callback can open
        // the panel again through In_BringIn.
        DestroyImmediate(gameObject);
        ins = null;
        hasBody = false;
        Resources.UnloadUnusedAssets();

        if (mOnDissMiss != null)
        {
            mOnDissMiss();
        }
    }
    private void OnDestroy()
    {
        // Clears the statics also when the object is destroyed by any other path.
        hasBody = false;

        if (ins == this)
        {
            ins = null;
        }
    }

    public void BtnNeverShowWhenStartGame()
    {
        // Marks the pack as not to be shown at game start, then closes.
        StarterPackManager.SetNeverShow();
        In_DissMiss();
    }

    public void BtnBuyStarterPack()
    {
        IxvedexShop.ins.BuyPack(DicShopPack.GetStarterPack(), BtnBuyStarterPack_CallBack);
    }
    private void BtnBuyStarterPack_CallBack(PResult _r)
    {
        // On success, the shop pack panel and UiShop's free pack area are refreshed if they are
        // active, then never-show is set and the panel closes. On failure the panel stays open and
        // UiAsk shows the result's message.
        if(_r.isSuccess)
        {
            if (UiShopPack.ins.gameObject.activeSelf)
            {
                UiShopPack.ins.UpdateDisplay();
            }
            
            if (UiShop.ins.gameObject.activeSelf)
            {
                UiShop.ins.Update_FreePack();
            }
            
            StarterPackManager.SetNeverShow();
            In_DissMiss();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }
}
