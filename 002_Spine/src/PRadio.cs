using UnityEngine;

/// <summary>
/// One radio of its parent PRadioGroup, named by its GameObject; shows goOn when checked.
/// </summary>
public class PRadio : MonoBehaviour
{
    public GameObject goOn;
    public GameObject goOff;

    public void UpdateDisplay()
    {
        PRadioGroup _group = GetComponentInParent<PRadioGroup>();
        bool _on = _group != null && _group.checkedRadio == gameObject.name;
        PUtil.SetActive(goOn, _on);
        PUtil.SetActive(goOff, !_on);
    }

    public void BtnSelect()
    {
        PRadioGroup _group = GetComponentInParent<PRadioGroup>();
        if (_group != null)
        {
            _group.Select(gameObject.name);
        }
    }
}
