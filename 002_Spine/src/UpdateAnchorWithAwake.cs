/*
 * Refreshes this object's UIRect anchors on Awake and whenever UpdateAnchor is called.
 */
using UnityEngine;

public class UpdateAnchorWithAwake : MonoBehaviour
{
    void Awake()
    {
        UpdateAnchor();
    }

    public void UpdateAnchor()
    {
        var _target = GetComponent<UIRect>();
        _target.UpdateAnchors();
    }
}
