/*
 * Animates one system message popup. ShowMessage plays an error sound, scales the text in over 0.3
 * seconds, waits two seconds and then fades it out, while LayerDown slides it one slot over
 * whenever a newer message arrives. A Show/Hide state stops Hide from starting twice. When the
 * fade completes, Finish kills both tweens, deactivates the object and reports back through the
 * callback. All tweens run on unscaled time.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class UiSystemMessageItem : MonoBehaviour
{
    Transform mTn;

    [Header("오디오")]
    public AudioClip clipError;

    [Header("라벨")]
    public UILabel lbText;
    public Transform tnText;
    public AnimatedAlpha animAlpha;

    Sequence mTwn;
    eState mState;
    Action<UiSystemMessageItem> mOnFinish;

    /// <summary>
    /// Layer 0 sits at y 0, and each LayerDown lowers the layer by one, adding 35 to y; layer -2,
    /// for example, sits at y 70.
    /// </summary>
    const float LayerPositionFactor = -35;
    Tweener mTwnLayerMove;
    int mShowLayer = 1;

    private void Awake()
    {
        mTn = transform;
    }

    public void HideNowNormal()
    {
        Hide(0.5f);
    }
    public void HideNow()
    {
        Hide(0.2f);
    }
    public void Hide(float _time)
    {
        // Only a showing item can start hiding, so a second call during the fade is ignored and
        // Finish runs once per showing.
        if (mState == eState.Show)
        {
            mState = eState.Hide;
            PUtil.KillTween(ref mTwn);

            mTwn = DOTween.Sequence();
            // Fades alpha from 1 to 0 over the given time: 0.5 seconds after a normal display, or
            // 0.2 when a newer message pushes the item out.
            mTwn.Insert(0, DOVirtual.Float(1, 0, _time, LabelAlpha).SetEase(Ease.Linear).SetUpdate(true));
            mTwn.SetUpdate(true);
            mTwn.OnComplete(Finish);
        }        
    }

    //
    // 사용처
    //
    public void ShowMessage(string _msg, int _layer, Action<UiSystemMessageItem> _onFinish)
    {
        gameObject.SetActive(true);
        PSoundManager.ins.PlayOneShot(clipError);

        mOnFinish = _onFinish;

        mState = eState.Show;

        lbText.text = _msg;

        animAlpha.alpha = 1;

        mShowLayer = _layer;

        // The position is set straight to the layer slot and the text reset to zero scale, since a
        // pooled item may still hold values from its last use.
        mTn.localPosition = LayerToPosition();
        tnText.localPosition = Vector3.zero;
        tnText.localScale = Vector3.zero;
        PUtil.KillTween(ref mTwn);
        mTwn = DOTween.Sequence();
        mTwn.Insert(0, tnText.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true));
        mTwn.AppendInterval(2);
        mTwn.SetUpdate(true);
        // Completion starts the normal fade, so a message stays for about 2.3 seconds before it
        // begins to fade.
        mTwn.OnComplete(HideNowNormal);
    }

    private Vector3 LayerToPosition()
    {
        return new Vector3(0, mShowLayer * LayerPositionFactor, 0);
    }

    private void LabelAlpha(float _v)
    {
        animAlpha.alpha = _v;
    }

    public void LayerDown()
    {
        mShowLayer--;
        // A running move is killed so that quick successive messages restart the slide from the
        // current position.
        PUtil.KillTween(ref mTwnLayerMove);
        mTwnLayerMove = mTn.DOLocalMove(LayerToPosition(), 0.1f).SetEase(Ease.Linear).SetUpdate(true);
    }

    void Finish()
    {
        PUtil.KillTween(ref mTwn);
        PUtil.KillTween(ref mTwnLayerMove);
        gameObject.SetActive(false);
        // Runs after the object is deactivated; the owner uses it to return the item to its pool.
        mOnFinish(this);
    }

    //data
    enum eState
    {
        Show,Hide
    }
}
