/*
 * Switches an object between usable and blinded. Blind(true) disables every Collider2D beneath it,
 * including inactive ones, and shows the optional blind object; Blind(false) reverses both.
 */
using UnityEngine;

public class Leaf_Btn_Blind : MonoBehaviour
{
    bool mInitialized;
    Collider2D[] mAllCollider;
    public GameObject mGoBlind;

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Blind also calls this, so it works even if called before Awake. The collider list is cached
    /// once, so colliders added later are not toggled.
    /// </summary>
    void Initialize()
    {
        if(!mInitialized)
        {
            mInitialized = true;
            mAllCollider = transform.GetComponentsInChildren<Collider2D>(true);

            if(mGoBlind != null)
            {
                mGoBlind.SetActive(false);
            }
        }
    }

    public void Blind(bool _set)
    {
        Initialize();

        if(_set)
        {
            for(int i = 0; i < mAllCollider.Length; ++i)
            {
                mAllCollider[i].enabled = false;
            }
            
            if(mGoBlind != null)
            {
                mGoBlind.SetActive(true);
            }
        }
        else
        {
            for(int i = 0; i < mAllCollider.Length; ++i)
            {
                mAllCollider[i].enabled = true;
            }

            if(mGoBlind != null)
            {
                mGoBlind.SetActive(false);
            }
        }
    }
}
