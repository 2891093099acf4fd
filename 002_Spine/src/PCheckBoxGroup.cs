/*
 * Sets and reads the check state of every UIToggle below this object, inactive ones included,
 * matching toggles by GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Group of check boxes (UIToggle children) identified by their GameObject names.
/// </summary>
public class PCheckBoxGroup : MonoBehaviour
{
    public void Select(List<string> _names)
    {
        foreach (UIToggle _toggle in GetComponentsInChildren<UIToggle>(true))
        {
            // Names not in the list switch off, so a null or empty list clears all; two toggles
            // with the same name follow one entry together.
            _toggle.value = _names != null && _names.Contains(_toggle.gameObject.name);
        }
    }

    public List<string> checkedItems
    {
        get
        {
            List<string> _list = new List<string>();
            foreach (UIToggle _toggle in GetComponentsInChildren<UIToggle>(true))
            {
                if (_toggle.value)
                {
                    _list.Add(_toggle.gameObject.name);
                }
            }
            return _list;
        }
    }
}
