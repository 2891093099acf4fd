/*
 * Drop icon that bursts out from a world position and homes in on a UI target before granting its
 * item. FlyTo places it at the converted start position, shows gold or a hero-piece face by item
 * type, starts a scale-up tween and runs FlyRoutine. On arrival the item is granted, the icon
 * hides and hands itself to UiFieldItem.ins.ReleaseItem; ForceStop hides it without granting.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UiItemFieldItem : MonoBehaviour
{
    Transform tnSelf;

    Vector3 mTarget;

    [Header("조각")]
    public UISprite mStPiece;

    FieldDropInfo mFieldDropInfo;


    public float mMagneticDelay = 0.2f;

    public GameObject mGoGold;


    public float
        mBigBangMinPower,
        mBigBangMaxPower,
        mBigBangDecreaseMin,
        mBigBangDecreaseMax,
        mMagneticAcceleration, // 필드아이템의 자석 가속도
        mMagnetPowerLimit;

    void Awake()
    {
        tnSelf = transform;
    }

    void UpdateDisplay()
    {
        switch (mFieldDropInfo.itemType)
        {
        case eItemType.GOLD:
            mGoGold.SetActive(true);
            break;

        case eItemType.PIECE:
            mGoGold.SetActive(false);
            UpdatePieceIcon();
            break;

        case eItemType.GRADE_UP_STONE:
            mGoGold.SetActive(false);
            break;

        default:
            break;
        }
    }

    void UpdatePieceIcon()
    {
        // For PIECE items the drop info must be a FieldDropInfoPiece, or this cast throws.
        var _pieceInfo = (FieldDropInfoPiece)mFieldDropInfo;

        mStPiece.spriteName = DicHero.GetFaceIcon(_pieceInfo.heroCode);
    }

    DG.Tweening.Tweener _twn;

    public void FlyTo(FieldDropInfo _dropInfo, Vector3 _startGamePos, Vector3 _endPos)
    {
        gameObject.SetActive(true);

        tnSelf.position = GameUtil.WorldToUi(_startGamePos);

        mFieldDropInfo = _dropInfo;

        mTarget = _endPos;

        UpdateDisplay();

        StartScaleAnimation();

        StartCoroutine(FlyRoutine());
    }

    IEnumerator FlyRoutine()
    {
        // Each flight draws its own burst speed and slowdown, so icons from one drop scatter
        // differently.
        var _bigBangPower = UnityEngine.Random.Range(mBigBangMinPower, mBigBangMaxPower);
        var _bigBangDecrease = UnityEngine.Random.Range(mBigBangDecreaseMin, mBigBangDecreaseMax);

        var _accumMagnetPower = 0f;

        // Random direction in the XY plane, scaled by the burst speed.
        Vector3 _dir = UnityEngine.Random.insideUnitCircle * _bigBangPower;

        var _processTime = 0f;

        var _magneticDelay = mMagneticDelay;

        while (true)
        {
            var _next = _dir * Time.unscaledDeltaTime;

            _magneticDelay -= Time.unscaledDeltaTime;

            // Burst velocity decays linearly toward zero at _bigBangDecrease per second.
            _dir = Vector3.MoveTowards(_dir, Vector3.zero, (_bigBangDecrease) * Time.unscaledDeltaTime);

            // The burst step is added first, then the result is pulled toward the target by at
            // most magnet power times frame time; the pull stays zero until the delay ends.
            tnSelf.position = Vector3.MoveTowards(tnSelf.position + _next, mTarget, Time.unscaledDeltaTime * _accumMagnetPower);

            if (_magneticDelay <= 0f)
            {
                // Adds acceleration times elapsed magnet time once per frame, so power grows
                // faster each frame; acceleration 10 at steady 0.1 s frames gives 0, 1, 3, 6.
                _accumMagnetPower += mMagneticAcceleration * _processTime;
                _processTime += Time.unscaledDeltaTime;
            }

            const float _DIST = 0.005f;

            // Arrival is within sqrt(0.005), about 0.07 units, of the target.
            if ((mTarget - tnSelf.position).sqrMagnitude < _DIST)
                break;

            yield return null;
        }

        IxvedexDropItem.GiveItem(mFieldDropInfo);

        gameObject.SetActive(false);

        UiFieldItem.ins.ReleaseItem(this);
    }

    public void ForceStop()
    {
        StopAllCoroutines();

        gameObject.SetActive(false);
    }

    void StartScaleAnimation()
    {
        PUtil.KillTween(ref _twn);

        tnSelf.localScale = new Vector3(0f, 0f, 1f);

        // Grows from zero to 1.5 over 0.5 s with overshoot, ignoring time scale like the flight;
        // the old tween is killed first so reused icons don't stack tweens.
        _twn = tnSelf.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.5f).SetUpdate(true).SetEase(Ease.OutBack).SetRelative(false);
    }
}
