using UnityEngine;

/// <summary>
/// Keeps this object at its target, with the offset it had when FollowNow was called, until
/// FollowStop or the target is gone.
/// </summary>
public class FollowTarget : MonoBehaviour
{
    Transform mTarget;
    Vector3 mOffset;

    public void FollowNow(Transform _target)
    {
        mTarget = _target;
        mOffset = transform.position - _target.position;
    }

    public void FollowStop()
    {
        mTarget = null;
    }

    void LateUpdate()
    {
        if (mTarget != null)
        {
            transform.position = mTarget.position + mOffset;
        }
    }
}
