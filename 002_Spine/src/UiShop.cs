/*
 * Runs the main shop window as a single instance that is loaded from Resources on demand. The
 * static In_BringIn instantiates and opens the prefab when no shop exists; otherwise it only
 * refreshes the open one. Opening registers BtnClose with the back key, the back blind and the top
 * info bar, and UpdateDisplay then applies the menu, the free-pack banner, the menu notices and
 * the background. SetMenu stores the chosen tab in the static currentMenuType and shows the
 * matching one of five sub-panels through their own ins singletons. Closing unregisters
 * everything, clears ins and destroys the object.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UiShop : MonoBehaviour
{
    [Header("-메뉴관련")]
    public static UiShopMenuType currentMenuType = UiShopMenuType.Package;

    #region Attrib
    public UIPanel uiPanel;
    public Transform body;
    PFSM fsm;
    #endregion
    public static UiShop ins
    {
        get;
        private set;
    }
    /// <summary>
    /// Registers the singleton, adds the object's own state machine and hides the whole object;
    /// In_BringIn_ activates it again.
    /// </summary>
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
        // Clears ins only if it still points here; DissMissRoutine has already set it to null
        // before destroying.
        if (ins == this) ins = null;
    }
    public int lastIndex;
    /// <summary>
    /// When a shop already exists it is not reopened; only the displayed menu and banners are
    /// refreshed.
    /// </summary>
    public static void In_BringIn()
    {
        if (ins == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("ui/UiShop"), PUiRoot.ins.transform);
            ins = go.GetComponent<UiShop>();
            ins.In_BringIn_();
        }
        else
        {
            ins.UpdateDisplay();
        }
    }
    public UISprite background;
    public void In_BringIn_()
    {
        fsm.ChangeState(EState.BRING_IN, null);
        // Branches on fsm.preState after the change. Coming from NULL or DISS_MISS, the window is
        // shown and set up. A repeated BRING_IN only reapplies the current menu, which SetMenu
        // skips if it has not changed.
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                gameObject.SetActive(true);
                BringInRoutine();
                break;
            case EState.BRING_IN:
                SetMenu(currentMenuType);
                break;
            default:
                break;
        }
    }
    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, null);
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                DissMissRoutine();
                break;
            default:
                break;
        }
    }

    public void BtnClose()
    {
        // The top info bar is released with the same BtnClose callback it was given in
        // BringInRoutine.
        UiInnerTopInfo.Ins.DissMiss(BtnClose);
        In_DissMiss();
    }

    #region Sub
    void BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        // The back key and the background blind both route to BtnClose, so every close path also
        // releases the top info bar.
        PUi.ins.BackKeyOn(uiPanel.depth, this.BtnClose);
        PUi.ins.BackBlindOn(transform, this.BtnClose, true);

        UpdateDisplay();

        UiInnerTopInfo.Ins.BringIn(DicMsg.ToMsg(20218), BtnClose);

    }
    void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(transform, true);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
        // ins is cleared before DestroyImmediate so the next In_BringIn creates a fresh instance
        // instead of using this one.
        ins = null;
        DestroyImmediate(gameObject);
        Resources.UnloadUnusedAssets();
    }
    public void UpdateDisplay()
    {
        SetMenu(currentMenuType);
        Update_FreePack();
        Update_MenuNotice();
        Update_Background();
    }

    void Update_MenuNotice()
    {
        for (int i = 0; i < allMenuNotice.Length; i++)
        {
            if (allMenuNotice[i] != null)
            {
                allMenuNotice[i].UpdateDisplay();
            }
        }
    }

    [Header("-메뉴 알림 관련")]
    public UiShopMenuNotice[] allMenuNotice;

    public void Update_Background()
    {
        // The event background is used only while the current time lies between the hot time
        // event's shop start and its end.
        if (IxvedexCal.IsInTime(HotTimeEventManager.ins.ThanksGive_Day_Shop_Start, HotTimeEventManager.ins.ThanksGive_Day_End))
        {
            background.spriteName = "Shop_Event_Background";
        }
        else
        {
            background.spriteName = "book_backboard";
        }
    }

    [Header("-첫 결제 무료 관련")]
    public GameObject goFreePackInfo;
    public void Update_FreePack()
    {
        // The free-pack info stays visible until the user has paid for anything.
        if (!DataManager.ins.dataFirstPurchase.paidAnythingUser)
        {
            goFreePackInfo.SetActive(true);
        }
        else
        {
            goFreePackInfo.SetActive(false);
        }
    }

    void Update_Meneu()
    {
        foreach (UiShopMenu m in mListMenus)
        {
            m.UpdateDisplay();
        }
    }
    public List<UiShopMenu> mListMenus = new List<UiShopMenu>();

    /// <summary>
    /// Starts at the enum's default value. SetMenu compares against it, so selecting the same tab
    /// again does not rebuild the sub-panels.
    /// </summary>
    UiShopMenuType lastMenuType;
    public void SetMenu(UiShopMenuType _type)
    {
        if (lastMenuType != _type)
        {
            lastMenuType = _type;
            currentMenuType = _type;
            Update_Meneu();
            Update_SubUi();
        }
    }

    public void BtnPlusJewel()
    {
        // Adds a fixed 100 jewels through DataManager.
        DataManager.ins.PlusJewel(100);
    }

    void Link()
    {
    }
    #endregion

    void Update_SubUi()
    {
        // Each of the five sub-panels is either brought in or dismissed, so only the one matching
        // currentMenuType stays visible. Their ins references must already have been set by their
        // own Awake.
        if (currentMenuType == UiShopMenuType.Package)
            UiShopPack.ins.In_BringIn();
        else
            UiShopPack.ins.In_DissMiss();

        if (currentMenuType == UiShopMenuType.AbilityUp)
            UiShopAbilityUp.ins.In_BringIn();
        else
            UiShopAbilityUp.ins.In_DissMiss();

        if (currentMenuType == UiShopMenuType.Auto)
            UiShopAuto.ins.In_BringIn();
        else
            UiShopAuto.ins.In_DissMiss();

        if (currentMenuType == UiShopMenuType.Resource)
            UiShopResource.ins.In_BringIn();
        else
            UiShopResource.ins.In_DissMiss();

        if (currentMenuType == UiShopMenuType.Jem)
            UiShopJem.ins.In_BringIn();
        else
            UiShopJem.ins.In_DissMiss();
    }
}
