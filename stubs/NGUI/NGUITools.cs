// Stands in for NGUI's NGUITools (the helpers the scripts call).
using UnityEngine;

public static class NGUITools
{
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    // Gives the object a box collider the size of its widget, unless it already has a collider.
    public static void AddWidgetCollider(GameObject go)
    {
        if (go == null || go.GetComponent<Collider2D>() != null) return;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null) box.size = w.localSize;
    }
}
