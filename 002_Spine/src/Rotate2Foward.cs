using UnityEngine;

/// <summary>
/// Turns a projectile to face the way it flies, from its movement each frame after Play.
/// </summary>
public class Rotate2Foward : MonoBehaviour
{
    bool mPlaying;
    Vector3 mLastPosition;

    public void Play()
    {
        mPlaying = true;
        mLastPosition = transform.position;
    }

    public void Play(float _startRotation)
    {
        transform.localRotation = Quaternion.Euler(0f, 0f, _startRotation);
        Play();
    }

    void LateUpdate()
    {
        if (!mPlaying)
        {
            return;
        }

        Vector3 _move = transform.position - mLastPosition;
        mLastPosition = transform.position;
        if (_move.sqrMagnitude > 0.000001f)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(_move.y, _move.x) * Mathf.Rad2Deg);
        }
    }
}
