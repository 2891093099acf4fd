// Stands in for NGUI's AnimatedAlpha and AnimatedColor: they hold the value an Animation drives and pass it to the widget or panel.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    [Range(0f, 1f)] public float alpha = 1f;

    UIWidget mWidget;
    UIPanel mPanel;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        mPanel = GetComponent<UIPanel>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget != null) mWidget.alpha = alpha;
        if (mPanel != null) mPanel.alpha = alpha;
    }
}

public class AnimatedColor : MonoBehaviour
{
    public Color color = Color.white;

    UIWidget mWidget;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget != null) mWidget.color = color;
    }
}
