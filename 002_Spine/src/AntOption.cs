/*
 * Colors three labels to show which frame-rate limit is set. For FPSLimit, the labels on target1,
 * target2 and target3 stand for 15, 30 and 60. Each label gets the first color when
 * GameSetting.targetFPS equals its value and the second color otherwise. UpdateAll refreshes every
 * AntOption under a given transform.
 */
using UnityEngine;

public class AntOption : MonoBehaviour {

    public AntOptionType updateType;
    public GameObject target1;
    public GameObject target2;
    public GameObject target3;
    
    public void UpdateDisplay()
    {
        switch (updateType)
        {
            case AntOptionType.FPSLimit:
                UpdateDisplay_FPSLimit();
                break;
            default:
                break;
        }
    }

    
    void UpdateDisplay_FPSLimit()
    {
        // All three targets must be set, or nothing is recolored. Each target must carry a
        // UILabel, because the label is used without a null check.
        if (target1 == null || target2 == null || target3 == null)
            return;

        UILabel lb_1 = target1.GetComponent<UILabel>();
        UILabel lb_2 = target2.GetComponent<UILabel>();
        UILabel lb_3 = target3.GetComponent<UILabel>();

        UpdatedFPS1_TextColor(lb_1);
        UpdatedFPS2_TextColor(lb_2);
        UpdatedFPS3_TextColor(lb_3);
    }

    void UpdatedFPS1_TextColor(UILabel _label)
    {
        if (GameSetting.targetFPS == 15)
            _label.color = PUtil.MakeColorFromHex("FDE72BFF");
        else
            _label.color = PUtil.MakeColorFromHex("B6B6B6FF");
    }

    void UpdatedFPS2_TextColor(UILabel _label)
    {
        if (GameSetting.targetFPS == 30)
            _label.color = PUtil.MakeColorFromHex("FDE72BFF");
        else
            _label.color = PUtil.MakeColorFromHex("B6B6B6FF");
    }

    void UpdatedFPS3_TextColor(UILabel _label)
    {
        if (GameSetting.targetFPS == 60)
            _label.color = PUtil.MakeColorFromHex("FDE72BFF");
        else
            _label.color = PUtil.MakeColorFromHex("B6B6B6FF");
    }

    public static void UpdateAll(Transform _tn)
    {
        // Passing true includes inactive children, so hidden option entries are refreshed too.
        AntOption[] angoList = _tn.GetComponentsInChildren<AntOption>(true);

        foreach (AntOption ango in angoList)
        {
            ango.UpdateDisplay();
        }
    }
}
