/*
 * Records each paid product id and counts unclaimed free normal packs. Every AddPaidProduct adds
 * one pack, and UseFreeNormalPack removes one without going below zero. Save and Load round-trip
 * both values through PSaveKit under fixed keys.
 */
using System.Collections.Generic;

/// <summary>
/// First-purchase bonus: each paid product grants one free normal pack (shop pack index 5).
/// </summary>
public class DataFirstPurchase
{
    private const string KEY_PAID_PRODUCTS = "key_paid_products";
    private const string KEY_FREE_NORMAL_PACK = "key_free_normal_pack";

    private List<string> mPaidProducts = new List<string>();
    private int mFreeNormalPack = 0;

    public void Save(PSaveKit _kit)
    {
        _kit.SetObject(KEY_PAID_PRODUCTS, mPaidProducts);
        _kit.SetInt(KEY_FREE_NORMAL_PACK, mFreeNormalPack);
    }

    public void Load(PSaveKit _kit)
    {
        // A missing key loads as no purchases and zero packs.
        mPaidProducts = _kit.GetObject<List<string>>(KEY_PAID_PRODUCTS, new List<string>());
        mFreeNormalPack = _kit.GetInt(KEY_FREE_NORMAL_PACK, 0);
    }

    public void AddPaidProduct(string _productId)
    {
        // Duplicates are kept, so buying the same product twice grants two packs.
        mPaidProducts.Add(_productId);
        mFreeNormalPack++;
    }

    public bool paidAnythingUser { get { return mPaidProducts.Count > 0; } }

    public int freeNormalPack { get { return mFreeNormalPack; } }

    public bool hasFreeNormalPack { get { return mFreeNormalPack > 0; } }

    public void UseFreeNormalPack()
    {
        mFreeNormalPack--;

        if (mFreeNormalPack < 0)
        {
            mFreeNormalPack = 0;
        }
    }
}
