using System;
using UnityEngine;

/// <summary>
/// Radio group: its PRadio children are identified by their GameObject names. Until one is
/// selected, the checked radio is defaultRadio ("0", the first of the numbered radios, when not set).
/// </summary>
public class PRadioGroup : MonoBehaviour
{
    public string mDefaultRadio = "0";

    public event Action<string> onChanged;

    string mCheckedRadio;

    public string defaultRadio
    {
        get
        {
            if (!string.IsNullOrEmpty(mDefaultRadio))
            {
                return mDefaultRadio;
            }
            PRadio _first = GetComponentInChildren<PRadio>(true);
            return _first != null ? _first.gameObject.name : string.Empty;
        }
    }

    public string checkedRadio
    {
        get { return mCheckedRadio != null ? mCheckedRadio : defaultRadio; }
    }

    public void Select(string _name)
    {
        RestoreSelect(_name);
        if (onChanged != null)
        {
            onChanged(_name);
        }
    }

    /// <summary>
    /// Checks the radio without raising onChanged.
    /// </summary>
    public void RestoreSelect(string _name)
    {
        mCheckedRadio = _name != null ? _name : string.Empty;
        foreach (PRadio _radio in GetComponentsInChildren<PRadio>(true))
        {
            _radio.UpdateDisplay();
        }
    }
}
