/*
 * Shifts this object left by half the rightmost edge of its widgets, so that content starting at x
 * = 0 is centered on the parent's origin. Because the class runs in edit mode, Reset recomputes
 * the offset when the component is added or reset in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PNGUIChildCenter : MonoBehaviour
{
    public void Reset()
    {
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        UIWidget[] _widgets = GetAllChildWidget();

        if (_widgets == null)
        {

        }

        float _totalSize = CalculateTotalSize(_widgets);

        float _haflSize = _totalSize * 0.5f;

        ResetPosition(_haflSize);

    }
    void ResetPosition(float _halfSize)
    {
        transform.localPosition = new Vector3(-_halfSize, 0, 0);
    }
    /// <summary>
    /// Takes the largest right edge, not a sum of widths. Left pivots add their full width, center
    /// pivots add half, and other pivots count as 0. For example, a left-pivoted widget at x = 40
    /// with width 60 gives 100, so the object moves to x = -50.
    /// </summary>
    float CalculateTotalSize(UIWidget[] _widgets)
    {
        float _total = 0;

        foreach (var _child in _widgets)
        {
            float _right = 0;

            if (_child.pivot == UIWidget.Pivot.Left || _child.pivot == UIWidget.Pivot.BottomLeft || _child.pivot == UIWidget.Pivot.TopLeft)
            {
                _right = _child.transform.localPosition.x + _child.localSize.x;
            }
            else if (_child.pivot == UIWidget.Pivot.Center)
            {
                _right = _child.transform.localPosition.x + (_child.localSize.x * 0.5f);
            }

            if (_right > _total)
            {
                _total = _right;
            }
        }

        return _total;
    }
    UIWidget[] GetAllChildWidget()
    {

        // Includes widgets on this object itself, but skips inactive children.
        return transform.GetComponentsInChildren<UIWidget>();

    }
}
