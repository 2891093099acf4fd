/*
 * Drives the HP bar that floats over one unit. A coloured fill jumps straight to the current HP
 * ratio, while a shadow fill slides to it over one second to show the change. Initialize binds the
 * target, picks blue for the player side and red otherwise, fills both bars and hooks up the skill
 * icon leaf. Every frame, Update keeps the bar at the target's gauge position and hides it two
 * unscaled seconds after the last change, unless the skill icon reports added skills.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class UiItemUnitHP : MonoBehaviour
{
    Transform mTnTarget;
    Transform mTnSelf;
    GameObject mGoSelf;
    IGauge_SkillHolder_Notice pTarget;

    public UISprite stRed;
    public UISprite stRedShaodw;
    public UISprite stBlue;
    public UISprite stBlueShadow;
    UISprite mCurrentGauge;
    UISprite mCurrentGaugeShadow;

    public AnimatedAlpha mAnimatedAlpha;
    float mHideTime;
    Tweener mTwn;
    public Action<UiItemUnitHP> onRelease;
    public Leaf_SkillIcon leafSkillIcon;

    /// <summary>
    /// The setter ignores reassignment of the same target and caches its transform; MovePosition
    /// uses that cached transform to tell whether a target is set.
    /// </summary>
    public IGauge_SkillHolder_Notice target
    {
        get
        {
            return pTarget;
        }
        set
        {
            if (pTarget == value)
                return;

            pTarget = value;
            mTnTarget = pTarget.tn;
        }

    }
    public void Initialize(IGauge_SkillHolder_Notice _target)
    {
        target = _target;
        mTnSelf = transform;
        mGoSelf = gameObject;
        // Must run before SetFullAmount, which writes through mCurrentGauge and
        // mCurrentGaugeShadow that this method selects.
        ChangeGaugeColor();
        SetFullAmount();
        leafSkillIcon.Init(target);
        leafSkillIcon.onChangedSkillCount = OnChangedSkillCount;
        leafSkillIcon.AddEvent();
        leafSkillIcon.ResetSkillIcon();
        // Runs the per-frame step at once. For a fresh item, mHideTime is zero, so the bar hides
        // immediately unless the skill icon already has added skills.
        Update();
    }

    void OnChangedSkillCount(int _count)
    {
        // Only a positive count reopens a hidden bar; a drop to zero leaves hiding to the timer in
        // Update.
        if (_count > 0)
        {
            if (mGoSelf.activeSelf == false)
            {
                ShowGauge();
            }
        }
    }

    void ChangeGaugeColor()
    {
        if (target.unitSide == EUnitSide.Player)
        {
            stBlue.gameObject.SetActive(true);
            stBlueShadow.gameObject.SetActive(true);
            stRed.gameObject.SetActive(false);
            stRedShaodw.gameObject.SetActive(false);

            mCurrentGauge = stBlue;
            mCurrentGaugeShadow = stBlueShadow;
        }
        else
        {
            stBlue.gameObject.SetActive(false);
            stBlueShadow.gameObject.SetActive(false);
            stRed.gameObject.SetActive(true);
            stRedShaodw.gameObject.SetActive(true);

            mCurrentGauge = stRed;
            mCurrentGaugeShadow = stRedShaodw;
        }
    }


    void ShowGauge()
    {
        mAnimatedAlpha.alpha = 1;
        mGoSelf.SetActive(true);
        MovePosition();
        mHideTime = Time.unscaledTime + 2.0f;
    }

    public void ChangedGauge(bool autoVisible = true)
    {
        if (autoVisible && mGoSelf.activeSelf == false)
        {
            mAnimatedAlpha.alpha = 1;
            mGoSelf.SetActive(true);
            MovePosition();
        }
        mHideTime = Time.unscaledTime + 2.0f;// hide는 unscaledtime 을 이용하면서 pause 에 영향을 받지 않게됨

        // For example, with the shadow at 0.8 and HP now at 0.5, the main bar shows 0.5 at once
        // and the shadow slides from 0.8 to 0.5 over one second.
        float _finalHpPersent = target.unitHP.finalHpPersent;
        float oldShadowFillAmount = mCurrentGaugeShadow.fillAmount;
        mCurrentGauge.fillAmount = _finalHpPersent;

        // Killing the previous tween stops two shadow tweens from competing. Starting from the
        // shadow's current fill lets a quick second hit continue from where the slide had reached.
        PUtil.KillTween(ref mTwn);

        mTwn = DOVirtual.Float(oldShadowFillAmount, _finalHpPersent, 1.0f, ChangeShadowGauge).SetEase(Ease.Linear).SetUpdate(true);

    }

    private void ChangeShadowGauge(float _v)
    {
        mCurrentGaugeShadow.fillAmount = _v;
    }



    public void SetFullAmount()
    {
        mCurrentGauge.fillAmount = 1f;
        mCurrentGaugeShadow.fillAmount = 1f;
    }


    void MovePosition()
    {
        if (mTnTarget != null)
        {
            mTnSelf.position = target.gaugePosition;
        }
    }

    private void Update()
    {
        MovePosition();

        // Hiding deactivates the object, which also stops Update. In this class, only ShowGauge
        // and ChangedGauge activate it again.
        if (mHideTime <= Time.unscaledTime)
        {
            if (leafSkillIcon.addedSkillCount <= 0)
            {
                Hide();
            }
        }
    }

    public void Hide()
    {
        mGoSelf.SetActive(false);
    }

    /// <summary>
    /// Kills the shadow tween and calls RevEvent, the counterpart of the AddEvent made in
    /// Initialize, before handing the item back.
    /// </summary>
    public void Release()
    {
        PUtil.KillTween(ref mTwn);
        gameObject.SetActive(false);
        leafSkillIcon.RevEvent();
        if (onRelease != null)
        {
            onRelease(this);
        }
    }

}
