// Stands in for NGUI's layout and input controls (UIGrid, UIScrollView, UIDragScrollView, UIProgressBar, UIToggle, UIInput, UIButtonScale, UIEventTrigger).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public System.Comparison<Transform> onCustomSort;

    bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (mReposition) { mReposition = false; Reposition(); }
    }

    public List<Transform> GetChildList()
    {
        Transform t = transform;
        var list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
        }
        if (arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
            else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
            else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
            // The prefabs that set onCustomSort choose Custom sorting; without them a set onCustomSort is taken as that choice.
            else if (onCustomSort != null && (sorting == Sorting.Custom || sorting == Sorting.None)) list.Sort(onCustomSort);
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        // CellSnap leaves children where they are; NGUI instead rounds each child's position to
        // the nearest cell.
        if (arrangement == Arrangement.CellSnap) return;
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar verticalScrollBar;

    Vector3 mStart;
    bool mStarted;

    void Awake() { mStart = transform.localPosition; mStarted = true; }

    // Scrolls back to the start: the content's unscrolled position, the bar at its top.
    public void ResetPosition()
    {
        if (mStarted) transform.localPosition = mStart;
        if (verticalScrollBar != null) verticalScrollBar.value = 0f;
    }
}

public class UIDragScrollView : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1f;

    /// <summary>
    /// Only stores the clamped value; NGUI's bar also redraws its foreground and fires onChange.
    /// </summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mIsActive;

    /// <summary>
    /// Only stores the value; NGUI's toggle also turns the others in its group off and fires
    /// onChange.
    /// </summary>
    public bool value { get { return mIsActive; } set { mIsActive = value; } }

    // NGUI's tap on a check box (UICamera's OnClick): flips the value.
    public void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] protected string mValue = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; } }
    public bool isSelected { get; set; }
}

/// <summary>
/// Holds the scales only; nothing here tweens the object on hover or press.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public class UIEventTrigger : MonoBehaviour { }
