/*
 * Switches between whenTrue and whenFalse according to a condition chosen by leafActiveBy.
 * Conditions are music or effect mute, rebirth availability, local-save caution state, Google
 * sign-in or sleep mode. Each condition resolves to SetOn or SetOff, which activate one object and
 * deactivate the other. An object going from inactive to active plays its EnableAnimation if it
 * has one. UpdateDisplay does not read its int argument; UpdateAll and BtnClick pass 0.
 */
using UnityEngine;

public class Leaf_Active : MonoBehaviour, IUpdateDisplay
{
    public GameObject whenTrue;
    public GameObject whenFalse;

    public LeafActiveBy leafActiveBy;
    
    /// <summary>
    /// Without a true argument, GetComponentsInChildren finds only components on active objects, so
    /// inactive ones are not refreshed here.
    /// </summary>
    public static void UpdateAll(Transform _tn)
    {
        Leaf_Active[] us = _tn.GetComponentsInChildren<Leaf_Active>();
        foreach (var item in us)
        {
            item.UpdateDisplay(0);
        }
    }

    void SetOff()
    {
        Active(whenFalse);
        InActive(whenTrue);
    }

    void SetOn()
    {
        Active(whenTrue);
        InActive(whenFalse);
    }

    /// <summary>
    /// Only an object that was really inactive gets activated and animated, so repeated calls do
    /// not restart its animation. GetComponent on the abstract base finds any subclass, such as the
    /// alpha fade.
    /// </summary>
    void Active(GameObject _go)
    {
        if (_go != null)
        {
            if (_go.activeSelf == false)
            {
                _go.SetActive(true);
                var leafAnim = _go.GetComponent<EnableAnimation>();
                if (leafAnim != null)
                {
                    leafAnim.PlayAnimation();
                }
            }
        }
    }

    void InActive(GameObject _go)
    {
        if (_go != null)
        {
            if (_go.activeSelf == true)
            {
                _go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rereads the current state when wired to a button.
    /// </summary>
    public void BtnClick()
    {
        UpdateDisplay(0);
    }
    
    public void UpdateDisplay(int _n)
    {
        switch (leafActiveBy)
        {
            case LeafActiveBy.MUSIC_MUTE:
                UpdateDisplay_MusicMute();
                break;
            
            case LeafActiveBy.SFX_MUTE:
                UpdateDisplay_SfxMute();
                break;
            
            case LeafActiveBy.REBIRTH_CAN:
                UpdateDisplay_RebirthCan();
                break;
            
            case LeafActiveBy.REBIRTH_ADS_CAN:
                UpdateDisplay_RebirthAdsCan();
                break;
            
            case LeafActiveBy.ADS_CAN:
                UpdateDisplay_AdsCan();
                break;
            
            case LeafActiveBy.CAUTION_LOCAL_SAVE:
                UpdateDisplay_CautionLocalSave();
                break;
            
            case LeafActiveBy.SKILL_EFFECT_MUTE:
                UpdateDisplay_SkillEffectMute();
                break;
            
            case LeafActiveBy.GOOGLE_SIGN_IN:
                UpdateDisplay_GoogleSignIn();
                break;
            
            case LeafActiveBy.SLEEP_MODE:
                UpdateDisplay_SleepMode();
                break;
        }
    }

    /// <summary>
    /// Muted music shows whenFalse; unmuted shows whenTrue. The effect-mute check below works the
    /// same way.
    /// </summary>
    void UpdateDisplay_MusicMute()
    {
        if (PSoundManager.ins.muteBgm)
        {
            SetOff();
        }
        else
        {
            SetOn();
        }
    }

    void UpdateDisplay_SfxMute()
    {
        if (PSoundManager.ins.muteEffect)
        {
            SetOff();
        }
        else
        {
            SetOn();
        }
    }

    void UpdateDisplay_RebirthCan()
    {
        if (IxvedexRebirth.ins.CanRebirth())
        {
            SetOn();
        }
        else
        {
            SetOff();
        }
    }
    
    /// <summary>
    /// When rebirth is possible this defers to the ads check, which turns on unconditionally;
    /// otherwise it turns off.
    /// </summary>
    void UpdateDisplay_RebirthAdsCan()
    {
        if (IxvedexRebirth.ins.CanRebirth())
        {
            UpdateDisplay_AdsCan();
        }
        else
        {
            SetOff();
        }
    }

    void UpdateDisplay_AdsCan()
    {
        SetOn();
    }

    /// <summary>
    /// Only LocalSaveCautionState.CHECKED turns on; every other state turns off.
    /// </summary>
    void UpdateDisplay_CautionLocalSave()
    {
        if (KitLocalSaveCaution.state == LocalSaveCautionState.CHECKED)
        {
            SetOn();
        }
        else
        {
            SetOff();
        }
    }

    void UpdateDisplay_SkillEffectMute()
    {
        
    }

    /// <summary>
    /// Reads the sign-in flag at call time; nothing here reacts to later sign-in changes.
    /// </summary>
    void UpdateDisplay_GoogleSignIn()
    {
        if (PGoogleGame.Ins.IsLogin)
        {
            SetOn();
        }
        else
        {
            SetOff();
        }
    }  
    
    void UpdateDisplay_SleepMode()
    {
        if (GameSetting.isSleepMode)
        {
            SetOn();
        }
        else
        {
            SetOff();
        }
    }        
}
