/*
 * Parallax layer: each frame sets its x to the camera x times followFactor, so 0.5 moves half as
 * far.
 */
using UnityEngine;

public class ScrollLayer : MonoBehaviour
{
    public Transform cameraRoot;
    Transform tn;

    public float followFactor = 1f;

    void Start() {
        tn = transform;
        cameraRoot = PGameCam.ins.tn;
    }

    void LateUpdate() {
        var pos = tn.position;
        pos.x = cameraRoot.position.x * followFactor;
        tn.position = pos;
    }
}
