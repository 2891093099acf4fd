/*
 * Wraps Unity IAP for consumable purchases through a persistent singleton that Ready creates and
 * initializes. The store answers Init through OnInitialized, which stores the controller, the
 * Apple extension and the product list, or through OnInitializeFailed. BuyProductID stores the
 * product id and callbacks and starts a purchase, and the store replies through ProcessPurchase or
 * OnPurchaseFailed, which report to mOnFinish with a PResult and a deferred flag. The product id,
 * callbacks and mode flags are single fields, so one purchase is tracked at a time.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class PUnityInApp : MonoBehaviour, IStoreListener
{
    public const string PRODUCT_TEST_1000 = "test_1000";

    public static PUnityInApp ins { get; private set; }

    string mProductId = string.Empty;
    Product[] mProductAll;

    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;

    Action<PResult, bool> mOnFinish;
    Action mOnDeffered;

    public static PUnityInApp Ready()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("PUnityInApp");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<PUnityInApp>();
            ins.Init();
        }
        return ins;
    }

    private void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    private void Init()
    {
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        foreach (var infoProduct in DicProduct.dicData)
        {
            // Every entry is consumable and uses its own id as both the product id and the Google
            // Play id.
            builder.AddProduct(infoProduct.Value.id, ProductType.Consumable, new IDs { { infoProduct.Value.id, "GooglePlay" } });
        }

        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // A deferred Apple purchase calls OnDeferred, which marks the pending buy as deferred.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        mProductAll = controller.products.all;
    }

    /// <summary>
    /// 상품 가격 얻기 // 에러 발생 시 err + id 리턴
    /// </summary>
    public string GetLocalizedPurchasePriceString(string id)
    {
        string str = "err " + id;
        // mProductAll is null before OnInitialized, so both price lookups must only be called
        // afterwards.
        foreach (var item in mProductAll)
        {
            if (item.definition.id == id)
            {
                str = item.metadata.localizedPriceString;
                break;
            }
        }
        return str.Replace("US$", "USD");
    }

    /// <summary>
    /// 해당 아이디의 가격을 리턴
    /// </summary>
    public decimal GetLocalizedPurchasePrice(string id)
    {
        foreach (var item in mProductAll)
        {
            if (item.definition.id == id)
            {
                return item.metadata.localizedPrice;
            }
        }
        return 0;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                break;
            case InitializationFailureReason.NoProductsAvailable:
                break;
        }
    }

    #region 구매 시도
    public bool isBuying { get; private set; } = false;

    private bool IsInitialized()
    {
        // Both fields are set together in OnInitialized, so either one being null means the store
        // is not ready.
        return m_Controller != null && m_AppleExtensions != null;
    }

    /// <summary>
    /// 상품 구매
    /// </summary>
    public void BuyProductID(string productId, Action<PResult, bool> onFinish, Action onDeffered = null)
    {
        PResult result = new PResult();
        try
        {
            if (isBuying)
            {
                result.SetFail(PResultCode.GAME_ERROR, Msg.IAP_ALREADY_PROCESSING, 0);
            }

            if (IsInitialized())
            {
                // Stored before the availability check; ProcessPurchase later uses this id, not
                // the id in the receipt, for records, analytics and the server request.
                mProductId = productId;
                Product product = m_Controller.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    SetBuyMode();
                    mOnFinish = onFinish;
                    mOnDeffered = onDeffered;
                    m_Controller.InitiatePurchase(product);
                    // Returning here leaves onFinish to be called later by ProcessPurchase or
                    // OnPurchaseFailed.
                    return;
                }
                result.SetFail(PResultCode.GAME_ERROR, Msg.IAP_PRODUCT_NOT_EXIST, 0);
            }
            else
            {
                result.SetFail(PResultCode.GAME_ERROR, Msg.IAP_NOT_INITLIZED, 0);
            }
        }
        catch (Exception e)
        {
            result.SetFail(PResultCode.GAME_ERROR, string.Concat(DicMsg.ToMsg(20142), e), 0);
        }
        // Reached only on failure; the deferred flag is false because no purchase started.
        PUtil.Toss(onFinish, result, false);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        isBuying = false;
        // Read before SetEndBuyMode clears the flag, so a deferred purchase is reported as
        // deferred.
        bool isDefered = isDefferedMode;

        // Counts the entries of GameSetting.purchase_codes that occur in the transaction id; zero
        // matches fail with code 20142 but still complete the transaction.
        int hack = 0;
        for (int i = 0; i < GameSetting.purchase_codes.Length; ++i)
        {
            if (e.purchasedProduct.transactionID.Contains(GameSetting.purchase_codes[i]))
                hack++;
        }

        if (hack == 0)
        {
            PResult result = new PResult();
            result.SetFail(PResultCode.GAME_ERROR, 20142, 0);
            PUtil.Toss(mOnFinish, result, isDefered);
            SetEndBuyMode();
            // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        SetEndBuyMode();

        //혹시 몰라서 넣어둠
        DataFirstPurchase data = DataManager.ins.dataFirstPurchase;
        data.AddPaidProduct(mProductId);

        PUnityAnalytics.ins.SendPurchase("market_google", DicProduct.GetCost(mProductId));
        float cost = DicProduct.GetCost(mProductId);
        // Costs below 1000 are multiplied by 1123 before truncation, e.g. 0.99 gives 1111.77 and
        // is sent as 1111, while 1200 is sent unchanged.
        if (cost < 1000)
        {
            cost *= 1123;
        }
        NetManager2.Get().Request_PurchaseInfo(mProductId, (int)cost, e.purchasedProduct.receipt, null);

        PResult result2 = new PResult();
        result2.SetSuccess();
        PUtil.Toss(mOnFinish, result2, isDefered);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        SetEndBuyMode();
        PResult result = new PResult();
        // The enum name of the reason becomes the message, e.g. "UserCancelled".
        result.SetFail(PResultCode.UNITY_IAP_ERROR, p.ToString());
        PUtil.Toss(mOnFinish, result, isDefferedMode);
    }

    void SetBuyMode()
    {
        isBuying = true;
        isDefferedMode = false;
    }

    void SetEndBuyMode()
    {
        isBuying = false;
        isDefferedMode = false;
    }

    void SetDefferedMode()
    {
        isDefferedMode = true;
    }
    #endregion

    #region 애플 관련
    private void OnTransactionsRestored(bool success)
    {
    }

    /// <summary>
    /// Set by OnDeferred and read by ProcessPurchase; SetBuyMode and SetEndBuyMode reset it.
    /// </summary>
    bool isDefferedMode = false;
    private void OnDeferred(Product item)
    {
        SetDefferedMode();
        PUtil.Toss(mOnDeffered);
    }
    #endregion
}
