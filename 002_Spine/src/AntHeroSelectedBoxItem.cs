/*
 * Sets a selected-box slot from one integer. In SWITCH_SETTING_HERO mode, a value of 0 shows
 * goFalse and any other value shows goTrue, while goLock follows the isLock flag set in the
 * Inspector. Other update types leave the objects unchanged.
 */
using UnityEngine;

public class AntHeroSelectedBoxItem : MonoBehaviour, IUpdateDisplay
{
    public AntHeroSelectedBoxItemType updateType;

    public GameObject goTrue;
    public GameObject goFalse;
    public GameObject goLock;

    public bool isLock;

    int mCatchedValue;

    public void UpdateDisplay( int _n )
    {
        mCatchedValue = _n;

        switch( updateType )
        {
            case AntHeroSelectedBoxItemType.SWITCH_SETTING_HERO:
                {
                    UpdateDisplay_SwitchSettingHero();
                }
                break;
        }
    }

    public void UpdateDisplay_SwitchSettingHero()
    {
        if( mCatchedValue == 0 )
        {
            PUtil.SetActive(goTrue, false);
            PUtil.SetActive(goFalse, true);
        }
        else
        {
            PUtil.SetActive(goTrue, true);
            PUtil.SetActive(goFalse, false);
        }

        // Applied on every refresh regardless of the value, so the lock state depends only on
        // isLock.
        PUtil.SetActive(goLock, isLock);

    }
}
