using UnityEngine;

/// <summary>
/// On/off look of a toggle button.
/// </summary>
public class PUiButtonState : MonoBehaviour
{
    public GameObject goOn;
    public GameObject goOff;

    public bool isActive { get; private set; }

    public void SetActive(bool _active)
    {
        isActive = _active;
        PUtil.SetActive(goOn, _active);
        PUtil.SetActive(goOff, !_active);
    }
}
