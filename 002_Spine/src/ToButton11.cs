/*
 * One-shot setup that runs on Awake, including in the editor. It configures a UIButtonScale, adds
 * a widget collider, a PButtonSound and a UIEventTrigger, then removes itself from the object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToButton11 : MonoBehaviour
{
    void Awake()
    {
        UIButtonScale _buttonSale = gameObject.GetComponent<UIButtonScale>();

        if (_buttonSale == null)
        {
            _buttonSale = gameObject.AddComponent<UIButtonScale>();
        }

        _buttonSale.duration = 0.05f;
        _buttonSale.hover = Vector3.one;
        // Hovering keeps normal scale, and pressing enlarges x and y by 10% over 0.05 s.
        _buttonSale.pressed = new Vector3(1.1f, 1.1f, 1);

        NGUITools.AddWidgetCollider(gameObject);

        var _sound = gameObject.AddComponent<PButtonSound>();

        UIEventTrigger _eventTrigger = gameObject.GetComponent<UIEventTrigger>();

        if (_eventTrigger == null)
        {
            _eventTrigger = gameObject.AddComponent<UIEventTrigger>();
        }

        // DestroyImmediate is needed because Destroy cannot be used in edit mode.
        DestroyImmediate(this);
    }
}
