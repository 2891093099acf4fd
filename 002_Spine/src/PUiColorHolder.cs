/*
 * Switches the target widgets between their recorded colors and a fixed gray, recording the colors
 * lazily on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class PUiColorHolder : MonoBehaviour
{
    public UIWidget[] targets;
    bool mInitilized;
    Dictionary<UIWidget, Color> mDicOriginalColor = new Dictionary<UIWidget, Color>();

    /// <summary>
    /// Records each target's color once, on the first call to OriginalColor or GrayColor. Colors or
    /// targets changed after that call are not recorded, so OriginalColor restores that first
    /// snapshot.
    /// </summary>
    void Initilize()
    {
        if (mInitilized == false)
        {
            mInitilized = true;

            foreach (var _widget in targets)
            {
                mDicOriginalColor.Add(_widget, _widget.color);
            }

        }
    }

    public void OriginalColor()
    {
        Initilize();

        foreach (var _data in mDicOriginalColor)
        {
            _data.Key.color = _data.Value;
        }
    }

    public void GrayColor()
    {
        Initilize();

        Color _gray = PUtil.MakeColor(150, 150, 150);

        foreach (var _data in mDicOriginalColor)
        {
            _data.Key.color = _gray;
        }
    }
}
