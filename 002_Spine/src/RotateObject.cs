using UnityEngine;

/// <summary>
/// Spins the object around z; the spin is mirrored by the shooter's facing (scale x of +1 or -1).
/// </summary>
public class RotateObject : MonoBehaviour
{
    public float speed = 720f;

    float mDirection = 1f;

    public void SetDirectionByHeroScaleX(float _directionByScaleX)
    {
        mDirection = _directionByScaleX < 0f ? -1f : 1f;
    }

    void Update()
    {
        transform.localRotation *= Quaternion.Euler(0f, 0f, -speed * mDirection * Time.deltaTime);
    }
}
