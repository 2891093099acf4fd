/*
 * Rewrites the object's world position through GameUtil.AdustPosition on Awake, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoAdjustPositionZ : MonoBehaviour {
    private void Awake() {
        AdjustPosition();
    }

    public void AdjustPosition() {
        transform.position = GameUtil.AdustPosition(this.transform.position);
    }
}
