/*
 * Shows a purchase confirmation popup for a shop offer and reports the user's choice through a
 * callback. In_BringIn loads the prefab only when no popup exists. It fills the title and
 * descriptions from the offer object, whose class depends on UpdateType, and plays the bring_in
 * animation while UiSuperBlind is held. BtnBuy and BtnClose set Yes or No and dismiss the popup.
 * Dismissal releases the back key and blind, destroys the popup and clears ins, and only then
 * invokes the stored callback with the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShopAsk : MonoBehaviour
{
    #region Attrib
    public UIPanel uiPanel;
    public Transform body;
    PFSM fsm;
    #endregion
    public static UiShopAsk ins
    {
        get;
        private set;
    }
    void Awake()
    {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();
        body.gameObject.SetActive(true);
        uiPanel = this.gameObject.GetComponent<UIPanel>();
        Link();
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this) ins = null;
    }
    #region Custom Enum
    public enum UpdateType
    {
        Null,
        Pack,
        AbilityUp,
        Resources,
        Auto,
    }
    #endregion
    Action<eAskResult> mOnFinish;
    /// <summary>
    /// Stays Cancel unless BtnBuy or BtnClose set it before dismissal; the back key and the blind
    /// route to BtnClose and so yield No.
    /// </summary>
    eAskResult mAskResult = eAskResult.Cancel;
    /// <summary>
    /// _data type
    /// _type : UpdateType.Pack, _data : InfoShopPack
    /// _type : UpdateType.AbilityUp, _data : InfoShopAbilityUp
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_data"></param>
    public static void In_BringIn(UpdateType _type, object _data, Action<eAskResult> _onFinish)
    {
        // If a popup is already open, the call is ignored and _onFinish is never invoked.
        if (ins == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("ui/UiShopAsk"), PUiRoot.ins.transform);
            ins = go.GetComponent<UiShopAsk>();
            ins.In_BringIn_(_type, _data, _onFinish);
        }
    }
    public Animator anim;
    public GameObject forTopTitlePack;
    public GameObject forTopIcon;

    UILabel lbForPackTItle;
    UILabel lbForIconTitle;
    public UILabel lbDesc1;
    public UILabel lbCost;
    public UILabel lbDesc2;
    AntItem2 top_icon_antItem;
    void Link()
    {
        // Children are looked up by name, so the prefab must contain top_forPack, top_forIcon,
        // top_pack_title, top_icon_title and top_icon.
        Transform[] allChildTrans = PUtil.GetAllChildTransfom(transform);

        forTopTitlePack = PUtil.FindByName(allChildTrans, "top_forPack").gameObject;
        forTopIcon = PUtil.FindByName(allChildTrans, "top_forIcon").gameObject;
        lbForPackTItle = PUtil.FindByName(allChildTrans, "top_pack_title").GetComponent<UILabel>();
        lbForIconTitle = PUtil.FindByName(allChildTrans, "top_icon_title").GetComponent<UILabel>();
        top_icon_antItem = PUtil.FindByName(allChildTrans, "top_icon").GetComponent<AntItem2>();
    }
    void In_BringIn_(UpdateType _type, object _data, Action<eAskResult> _onFinish)
    {

        // Out_BringIn is handed to the state machine with this state; it stops the opening
        // coroutine and releases the super blind if this popup still holds it.
        fsm.ChangeState(EState.BRING_IN, this.Out_BringIn);
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                gameObject.SetActive(true);
                // The callback is stored only on a real opening from NULL or DISS_MISS, before the
                // display is filled.
                mOnFinish = _onFinish;
                UpdateDisplay(_type, _data);
                StartCoroutine(this.BringInRoutine());
                break;
            default:
                break;
        }
    }
    void Out_BringIn()
    {
        StopAllCoroutines();
        // Released only when this object still owns the blind, since BringInRoutine may already
        // have released it.
        if (UiSuperBlind.ins.IsOnwer(gameObject))
        {
            UiSuperBlind.ins.DissMiss(gameObject);
        }
    }
    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, null);
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                StartCoroutine(this.DissMissRoutine());
                break;
            default:
                break;
        }
    }

    public void BtnClose()
    {
        mAskResult = eAskResult.No;
        In_DissMiss();
    }

    public void BtnBuy()
    {
        mAskResult = eAskResult.Yes;
        In_DissMiss();
    }
    #region Sub
    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, new Action(BtnClose));
        PUi.ins.BackBlindOn(this.transform, new Action(BtnClose), true);
        // Holds UiSuperBlind for the length of the bring_in clip, waited in real time, and then
        // lets it go.
        UiSuperBlind.ins.BringIn(gameObject);
        anim.SetTrigger("bring_in");
        yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(anim, "bring_in"));
        UiSuperBlind.ins.DissMiss(gameObject);
    }
    IEnumerator DissMissRoutine()
    {
        PUi.ins.BackBlindOff(this.transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(new Action(BtnClose));
        gameObject.SetActive(false);
        // The popup is destroyed and ins cleared before the callback runs, so the callback can
        // open a new popup through In_BringIn.
        DestroyImmediate(this.gameObject);
        ins = null;
        Resources.UnloadUnusedAssets();
        // mOnFinish receives Yes, No or the default Cancel.
        if (mOnFinish != null) mOnFinish(mAskResult);
        yield return null;
    }
    public void UpdateDisplay(UpdateType _type, object _data)
    {
        Update_Title(_type, _data);
        Update_Center(_type, _data);
    }
    void Update_Title(UpdateType _type, object _data)
    {
        // _data is cast with as, so it must be the class matching _type: InfoShopPack,
        // InfoShopAbilityUp, InfoShopResources or InfoShopAuto. A mismatch gives null, and the
        // field access then throws.
        switch (_type)
        {
            case UpdateType.Pack:
                InfoShopPack info = _data as InfoShopPack;
                lbForPackTItle.text = info.name;
                break;
            case UpdateType.AbilityUp:
                InfoShopAbilityUp infoAbilityUp = _data as InfoShopAbilityUp;
                this.top_icon_antItem.UpdateItem(infoAbilityUp.item_type, 0, 0);
                lbForIconTitle.text = ItemTypeToTitle(infoAbilityUp.item_type);
                break;
            case UpdateType.Resources:
                InfoShopResources infoRes = _data as InfoShopResources;
                this.top_icon_antItem.UpdateItem(infoRes.item_type, 0, 0);
                lbForIconTitle.text = UiShopResourcesPack.GetTitle(infoRes.item_type);
                break;
            case UpdateType.Auto:
                InfoShopAuto infoAuto = _data as InfoShopAuto;
                this.top_icon_antItem.UpdateItem(infoAuto.item_type, 0, 0);
                lbForIconTitle.text = UiShopResourcesPack.GetTitle(infoAuto.item_type);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Maps the four ability-up item types to their title messages; any other type gives an empty
    /// title.
    /// </summary>
    string ItemTypeToTitle(ItemType _type)
    {
        switch (_type)
        {
            case ItemType.GameSpeed:
                return DicMsg.ToMsg(20219);
            case ItemType.GameSpeed3:
                return DicMsg.ToMsg(20220);
            case ItemType.BuffAtkUp10:
                return DicMsg.ToMsg(20221);
            case ItemType.SkillCoolDown2:
                return DicMsg.ToMsg(20222);
            default:
                return string.Empty;
        }
    }
    void Update_Center(UpdateType _type, object _data)
    {
        switch (_type)
        {
            case UpdateType.Pack:
                InfoShopPack info = _data as InfoShopPack;
                // For packs, name holds a message id that is parsed with int.Parse and looked up,
                // so a non-numeric name throws FormatException.
                lbDesc1.text = string.Format(DicMsg.ToMsg(20215), DicMsg.ToMsg(int.Parse(info.name)));
                lbCost.text = info.costValue.ToString();
                lbDesc2.text = string.Format(DicMsg.ToMsg(20216), DicMsg.ToMsg(int.Parse(info.name)));
                break;
            case UpdateType.AbilityUp:
                InfoShopAbilityUp infoAbilityUp = _data as InfoShopAbilityUp;
                lbDesc1.text = string.Format(DicMsg.ToMsg(20215), infoAbilityUp.name);
                lbCost.text = infoAbilityUp.cost_value.ToString();
                lbDesc2.text = string.Format(DicMsg.ToMsg(20216), infoAbilityUp.name);
                break;
            case UpdateType.Resources:
                InfoShopResources infoRes = _data as InfoShopResources;
                BigInt bigReward = new BigInt(infoRes.reward_count);
                // The resource label is the item name followed by the reward count in game display
                // form, and it is used in both description lines.
                string itemName = IxvedexName.GetItemName(infoRes.item_type, 0) + bigReward.ToGameDisplay();
                lbDesc1.text = string.Format(DicMsg.ToMsg(20215), itemName);
                lbDesc2.text = string.Format(DicMsg.ToMsg(20216), itemName);
                lbCost.text = infoRes.cost.ToString();
                break;
            case UpdateType.Auto:
                InfoShopAuto infoAuto = _data as InfoShopAuto;
                lbDesc1.text = string.Format(DicMsg.ToMsg(20215), UiShopAutoPackItem.GetTitle(infoAuto));
                lbDesc2.text = string.Format(DicMsg.ToMsg(20216), UiShopAutoPackItem.GetTitle(infoAuto));
                // Auto offers format the cost with PUtil.ToMoney rather than a plain ToString.
                lbCost.text = PUtil.ToMoney(infoAuto.cost_value);
                break;
            default:
                break;
        }
    }
    #endregion
}
