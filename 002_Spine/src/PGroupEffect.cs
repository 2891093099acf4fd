/*
 * Small animation steps that each act on a target transform through Play and Stop, and a group
 * player that finds named groups and plays every step beneath them. Steps use DOTween or
 * coroutines, mostly on unscaled time so they run while the game is paused. Several steps kill
 * their previous tween, sequence or coroutine when played again.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base type the group player searches for; target is the transform each step acts on.
/// </summary>
public abstract class PGAnim : MonoBehaviour
{
    public Transform target;

    public abstract void Play();

    public abstract void Stop();
}

public class PGAnimActive : PGAnim
{
    public bool toActive;
    public float delay = 0;
    Sequence mSeq;

    public override void Play()
    {
        PUtil.KillSeq(ref mSeq);

        // A zero delay switches the active state at once; otherwise a sequence waits delay seconds
        // on unscaled time.
        if (delay == 0)
        {
            target.gameObject.SetActive(toActive);
        }
        else
        {
            mSeq = DOTween.Sequence();
            mSeq.AppendInterval(delay);
            mSeq.AppendCallback(() =>
            {
                target.gameObject.SetActive(toActive);
            });
            mSeq.SetUpdate(true);
        }
    }

    public override void Stop()
    {

    }
}

public class PGAnimAlpha : PGAnim
{
    public float playTime = 0.3f;
    public float toAlpha;
    public bool realTime = true;

    AnimatedAlpha mAnimAlpah;
    Tweener mTwn;

    void Awake()
    {
        // Cached once in Awake, so target must be set before the component wakes.
        if (mAnimAlpah == null)
        {
            mAnimAlpah = target.GetComponent<AnimatedAlpha>();
        }
    }

    public override void Play()
    {
        PUtil.KillTween(ref mTwn);

        if (playTime == 0)
        {
            OnChangedAlpha(toAlpha);
        }
        else
        {
            // Tweens from the current alpha, so a replay mid-fade continues from where it is.
            var _startAlpha = mAnimAlpah.alpha;
            mTwn = DOVirtual.Float(_startAlpha, toAlpha, playTime, OnChangedAlpha).SetUpdate(realTime).SetUpdate(true);
        }
    }

    void OnChangedAlpha(float _alpha)
    {
        mAnimAlpah.alpha = _alpha;
    }
    
    public override void Stop()
    {

    }
}

public class PGAnimBlink : PGAnim
{
    public float blinkInterval = 0.1f;

    public override void Play()
    {
        StopAllCoroutines();
        StartCoroutine(CoBlink());
    }

    IEnumerator CoBlink()
    {
        while (true)
        {
            // Flips activeSelf every blinkInterval real seconds until Stop; the final state
            // depends on when it was stopped.
            if (target.gameObject.activeSelf == false)
            {
                target.gameObject.SetActive(true);
            }
            else
            {
                target.gameObject.SetActive(false);
            }
            yield return new WaitForSecondsRealtime(blinkInterval);
        }
    }

    public override void Stop()
    {
        StopAllCoroutines();
    }
}

public class PGAnimColor : PGAnim
{
    public float playTime = 0.3f;
    public Color toColor = Color.white;
    public bool realTime = true;

    private Color mStartColor;
    Sequence mSeq;
    AnimatedColor mAnimColor;

    public override void Play()
    {
        PUtil.KillSeq(ref mSeq);

        if (mAnimColor == null)
        {
            // Searched in children on the first Play and cached; later target changes are not
            // picked up.
            mAnimColor = target.GetComponentInChildren<AnimatedColor>();
        }

        if (playTime == 0)
        {
            mAnimColor.color = toColor;
        }
        else
        {
            mSeq = DOTween.Sequence();
            mStartColor = mAnimColor.color;

            // Tweens a 0 to 1 factor and lerps from the color captured at Play. Halfway through,
            // white to black gives (0.5, 0.5, 0.5, 1).
            mSeq.Append(DOVirtual.Float(0, 1, playTime, OnChangeColor));
            mSeq.SetUpdate(realTime);
        }
    }

    void OnChangeColor(float _v)
    {
        mAnimColor.color = Color.Lerp(mStartColor, toColor, _v);
    }

    public override void Stop()
    {

    }
}

public class PGAnimGameCamShake : PGAnim
{
    public float delay;

    public Transform[] targets;

    Sequence mSeq;

    public override void Play()
    {
        if (delay == 0)
        {
            ShakeTarget();
        }
        else
        {
            StartCoroutine(DelayActive());
        }
    }

    IEnumerator DelayActive()
    {
        yield return new WaitForSecondsRealtime(delay);

        ShakeTarget();
    }

    void ShakeTarget()
    {
        PUtil.KillSeq(ref mSeq);

        mSeq = DOTween.Sequence();
        mSeq.SetUpdate(true);

        ResetPosition();

        for (int i = 0; i < targets.Length; i++)
        {
            // All shakes are inserted at time 0, so every target shakes together, for half a
            // second each with strength 100 on x and y.
            mSeq.Insert(0, targets[i].DOShakePosition(0.5f, new Vector3(100f, 100f, 0), 40, 90, false, true).OnComplete(ResetPosition).SetUpdate(true));
        }
    }

    void ResetPosition()
    {
    }

    public override void Stop()
    {

    }
}

public class PGAnimLocalPosition : PGAnim
{
    public float playTime = 0.3f;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Ease easing;
    Tweener mTwn;
    public bool realTime = true;

    public override void Play()
    {
        PUtil.KillTween(ref mTwn);
        // Snaps to startPosition first, so each Play restarts the move from the same point rather
        // than the current one.
        target.localPosition = startPosition;

        // realTime picks unscaled time for the tween.
        mTwn = target.DOLocalMove(endPosition, playTime).SetEase(easing).SetUpdate(realTime);
    }

    public override void Stop()
    {
        PUtil.KillTween(ref mTwn);
    }
}

public class PGAnimScale : PGAnim
{
    public float playTime = 0.3f;
    public Vector3 startScale;
    public Vector3 endScale;
    public Ease easing;
    Tweener mTwn;
    public bool realTime = true;

    public override void Play()
    {
        PUtil.KillTween(ref mTwn);
        // Same reset-then-tween pattern as the position step, using localScale.
        target.localScale = startScale;

        mTwn = target.DOScale(endScale, playTime).SetEase(easing).SetUpdate(realTime);
    }

    public override void Stop()
    {
        PUtil.KillTween(ref mTwn);
    }
}

public class PGAnimSoundPlay : PGAnim
{
    public AudioClip clipSound;
    public float delay;

    public override void Play()
    {
        // A zero delay plays through the sound manager at once; otherwise the sound plays after
        // delay real seconds.
        if (delay == 0)
        {
            PSoundManager.ins.PlayOneShot(clipSound);
        }
        else
        {
            StartCoroutine(DelayPlay());
        }
    }

    public override void Stop()
    {

    }

    IEnumerator DelayPlay()
    {
        yield return new WaitForSecondsRealtime(delay);
        PSoundManager.ins.PlayOneShot(clipSound);
    }
}

public class PGGroupPlayer : MonoBehaviour
{
    public static void Play(Transform _tn, string _groupName)
    {
        // Matches active groups by GameObject name anywhere under _tn, _tn included. It plays
        // every step beneath each match, inactive steps included.
        var _groups = _tn.GetComponentsInChildren<PGGroupPlayer>();
        for (int i = 0; i < _groups.Length; i++)
        {
            if (_groups[i].name.Equals(_groupName))
            {
                var _animators = _groups[i].transform.GetComponentsInChildren<PGAnim>(true);

                for (int j = 0; j < _animators.Length; j++)
                {
                    _animators[j].Play();
                }
            }
        }
    }

    public static void Stop()
    {

    }



}
