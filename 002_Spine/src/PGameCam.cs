/*
 * Singleton camera controller that picks 2D colliders under a screen point and zooms toward a
 * hero. Focus_Hero locks camera scrolling and tweens position and orthographic size to 90% of the
 * size saved by Init. FocusOutFromAll unlocks and tweens the size back. Init must run before
 * focusing, otherwise the default size of 5 is used.
 */
using DG.Tweening;
using UnityEngine;

public class PGameCam : MonoBehaviour
{
    public Transform tn;

    [Header("스킬 제한거리")]
    public Transform skillLimitLeft;
    public Transform skillLimitRight;

    public Camera cam;

    LayerMask mUiLayer;

    Tweener mTwnMove;
    Transform mTargetFocus;

    Tweener mTwnSize;
    float mOriginalCamSize = 5;

    public ShakeBody shakeBody;

    public static PGameCam ins
    {
        get; private set;
    }

    private void Awake()
    {
        ins = this;
        if (cam == null)
            cam = GetComponent<Camera>();

        // The camera's culling mask doubles as the layer filter for the 2D overlap tests below.
        mUiLayer = cam.cullingMask;
    }

    public void Init()
    {
        mOriginalCamSize = cam.orthographicSize;
    }

    public bool IsTouch2D(Vector2 pos)
    {
        // A zero-size OverlapArea at the world point acts as a point query.
        var _p = (Vector2)cam.ScreenToWorldPoint(pos);
        var _col = Physics2D.OverlapArea(_p, _p, mUiLayer);
        if (_col != null)
            return true;

        return false;
    }

    public Collider2D Touch2D(Vector2 pos)
    {
        var _p = (Vector2)cam.ScreenToWorldPoint(pos);
        return Physics2D.OverlapArea(_p, _p, mUiLayer);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Focus_Hero(HeroUnit _heroUnit)
    {
        GameLock.ins.lock_scrollCamera.LockBy(this);

        mTargetFocus = _heroUnit.tn;

        PUtil.KillTween(ref mTwnMove);
        PUtil.KillTween(ref mTwnSize);

        var _cp = _heroUnit.gaugePosition;
        // Moves only halfway toward the hero's gauge height: for a gauge y of 4 the camera goes to
        // y 2, keeping its own z.
        _cp.y *= 0.5f;
        _cp.z = tn.position.z;
        mTwnMove = tn.DOMove(_cp, 0.2f).SetUpdate(true);

        // SetUpdate(true) makes both the move and size tweens run on unscaled time.
        mTwnSize = DOVirtual.Float(cam.orthographicSize, mOriginalCamSize * 0.9f, 0.2f, OnChangedSizeToSmall).SetUpdate(true);
    }

    public void FocusOutFromAll()
    {
        GameLock.ins.lock_scrollCamera.UnLockBy(this);

        PUtil.KillTween(ref mTwnMove);
        PUtil.KillTween(ref mTwnSize);
        mTwnSize = DOVirtual.Float(cam.orthographicSize, mOriginalCamSize, 0.2f, OnChangedSizeToNormal).SetEase(Ease.Linear).SetUpdate(true);
    }

    public void FocusOut(HeroUnit _unit)
    {
        if (mTargetFocus == _unit.tn)
        {
            FocusOutFromAll();
        }
    }

    void OnChangedSizeToSmall(float _size)
    {
        cam.orthographicSize = _size;
    }

    void OnChangedSizeToNormal(float _size)
    {
        cam.orthographicSize = _size;
    }
}
