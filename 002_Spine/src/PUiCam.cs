/*
 * Scene singleton for the UI camera: it hit-tests screen points against 2D colliders on the layers
 * it renders and maps game positions into UI space.
 */
using UnityEngine;

public class PUiCam : MonoBehaviour
{
    public static PUiCam ins { get; private set; }


    public Camera cam;
    LayerMask _uiLayer;

    private void Awake()
    {
        ins = this;
        // The mask is copied once here, so later changes to the camera's culling mask do not reach
        // IsUiTouch2D.
        _uiLayer = cam.cullingMask;
    }

    private void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public bool IsUiTouch2D(Vector2 pos)
    {
        Vector2 v2World = cam.ScreenToWorldPoint(pos);
        Collider2D c2 = Physics2D.OverlapArea(v2World, v2World, _uiLayer);
        if (c2 != null)
            return true;
        return false;
    }

    /// <summary>
    /// 게임 카메라 좌표를 유아이 카메라 좌표로 변형
    /// </summary>
    public Vector3 WorldToUi(Vector3 _worldPosition) 
    {
        return cam.ViewportToWorldPoint(PGameCam.ins.cam.WorldToViewportPoint(_worldPosition));
    }
}
