/*
 * A blind overlay that PUi places under a panel. It forwards touches to an onTouch handler and
 * shows or hides itself by setting the AnimatedAlpha's alpha, either at once or through a 0.2 s
 * unscaled DOTween fade. White mode hides the sprite and only sets alpha.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PUiBackBlind : MonoBehaviour
{
    public Action onTouch;

    Tweener mTwn;
    public GameObject mSprite;
    public AnimatedAlpha mAnimAlpha;

    void Awake()
    {
    }

    public void BtnTouch()
    {
        PUtil.Toss(onTouch);
    }

    public void ActiveWhite(bool _active)
    {
        mSprite.SetActive(false);

        if (_active)
        {
            mAnimAlpha.alpha = 1f;
        }
        else
        {
            mAnimAlpha.alpha = 0;
        }
    }

    public void Active(bool active, bool _animation = true)
    {
        // The sprite is turned on even when hiding, so fading out leaves it active with alpha 0.
        mSprite.SetActive(true);

        if (_animation)
        {
            if (active)
            {
                AlphaInAnimation();
            }
            else
            {
                AlphaOutAnimation();
            }
        }
        else
        {
            if (active)
            {
                mAnimAlpha.alpha = 1f;
            }
            else
            {
                mAnimAlpha.alpha = 0f;
            }
        }
    }

    void AlphaInAnimation()
    {
        // Any running fade is killed first and the alpha restarts from 0, so repeated calls
        // restart the fade.
        PUtil.KillTween(ref mTwn);

        mAnimAlpha.alpha = 0;

        mTwn = DOVirtual.Float(0f, 1f, 0.2f, OnChangedAlpha).SetUpdate(true);
    }

    void AlphaOutAnimation()
    {
        PUtil.KillTween(ref mTwn);
        // Always fades from 1, whatever the current alpha is.
        mTwn = DOVirtual.Float(1f, 0f, 0.2f, OnChangedAlpha).SetUpdate(true);
    }

    void OnChangedAlpha(float alpha)
    {
        mAnimAlpha.alpha = alpha;
    }
}
