/*
 * Shows one floating number or status text above a unit's gauge for a hit, a miss, a block, a
 * damage-over-time tick, a reduced amount or a heal, then hides itself and hands itself back
 * through onRelease. Each public Play method records the target, activates the object, places it
 * just above the gauge, raises the shared depth counter and turns on one label, which it remembers
 * in mLastLabel. A DOTween sequence chosen by the case animates the anim transform and the alpha.
 * When that sequence completes, it calls ReleaseUI, which turns off the label, the heal display
 * and the object before calling onRelease.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class UiItemUnitDamage : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and only incremented in this class, so each new popup's label draws
    /// at a higher depth than the ones shown before it.
    /// </summary>
    public static int mDepth = 0;

    /// <summary>
    /// Must be assigned before any sequence completes, because ReleaseUI calls it directly.
    /// </summary>
    public Action<UiItemUnitDamage> onRelease;
    public Transform anim;
    public AnimatedAlpha animAplah;
    /// <summary>
    /// Holds the label turned on by the latest Play call; ReleaseUI deactivates it and clears it so
    /// the next use starts with no label left on.
    /// </summary>
    public GameObject mLastLabel;
    public UILabel lbDamage;
    public UILabel lbDamageBySkill;
    public UILabel lbMiss;
    public UILabel lbReduce;
    public GameObject lbBlock;
    public UILabel lbPosion;

    Sequence mSeq;
    Transform mTnSelf;
    HeroUnit mTarget;
    /// <summary>
    /// Sign of the scale X passed in; PlayAnimation sends the jump toward negative X when it is
    /// positive.
    /// </summary>
    float mDirectionByScaleX;
    public Leaf_HealDisplay leafHealDisplay;


    /// <summary>
    /// Leaves mLastLabel and mDirectionByScaleX untouched because leafHealDisplay builds the whole
    /// heal animation, and ReleaseUI hides that display separately.
    /// </summary>
    public void PlayHeal(HeroUnit _targetUnit, BigInt _heal)
    {
        mTnSelf = transform;
        mTarget = _targetUnit;
        gameObject.SetActive(true);
        UpdatePosition();
        mDepth++;
        PlayAnimation_Heal(_heal);

    }

    public void PlayReduce(HeroUnit _targetUnit, float _directionByScaleX, DamageInfo _dmgInfo)
    {
        // Reuses the common jump animation, showing only the reduced amount.
        mDirectionByScaleX = _directionByScaleX;
        mTnSelf = transform;
        mTarget = _targetUnit;
        gameObject.SetActive(true);
        UpdatePosition();
        mDepth++;

        lbReduce.gameObject.SetActive(true);
        lbReduce.depth = mDepth;
        lbReduce.text = _dmgInfo.reduceDamage.ToGameDisplay();
        mLastLabel = lbReduce.gameObject;

        PlayAnimation();
    }



    public void Play(HeroUnit _targetUnit, float _directionByScaleX, DamageInfo _dmgInfo)
    {
        mDirectionByScaleX = _directionByScaleX;
        mTnSelf = transform;
        mTarget = _targetUnit;
        gameObject.SetActive(true);
        UpdatePosition();
        mDepth++;

        // Flags are checked in the order miss, block, skill, dot, plain, so a hit flagged as both
        // miss and skill shows only the miss text. Miss, block and dot return early with their own
        // animation, while skill and plain damage fall through to the shared jump.
        if (_dmgInfo.isMiss)
        {
            lbMiss.gameObject.SetActive(true);
            lbMiss.depth = mDepth;

            mLastLabel = lbMiss.gameObject;
            PlayAnimation_Miss();
            return;
        }
        else if (_dmgInfo.isBlocked)
        {
            lbBlock.gameObject.SetActive(true);
            lbMiss.depth = mDepth;

            mLastLabel = lbBlock.gameObject;
            PlayAnimation_Blocked();
            return;
        }
        else if (_dmgInfo.isSkill)
        {
            lbDamageBySkill.gameObject.SetActive(true);
            lbDamageBySkill.depth = mDepth;

            lbDamageBySkill.text = _dmgInfo.damage.ToGameDisplay();
            mLastLabel = lbDamageBySkill.gameObject;
        }
        else if (_dmgInfo.isDot)
        {
            lbPosion.gameObject.SetActive(true);
            lbPosion.depth = mDepth;

            lbPosion.text = _dmgInfo.damage.ToGameDisplay();

            mLastLabel = lbPosion.gameObject;
            PlayAnimation_Poison();
            return;
        }
        else
        {
            lbDamage.gameObject.SetActive(true);
            lbDamage.depth = mDepth;

            lbDamage.text = _dmgInfo.damage.ToGameDisplay();
            mLastLabel = lbDamage.gameObject;
        }


        PlayAnimation();
    }

    private void PlayAnimation_Heal(BigInt _heal)
    {
        // Stops any sequence left over from an earlier play before a new one is built in the same
        // field.
        PUtil.KillSeq(ref mSeq);
        mSeq = DOTween.Sequence();
        // The heal display receives the sequence by reference and adds its own tweens, so
        // OnComplete is attached only after it returns.
        leafHealDisplay.Play(ref mSeq, _heal, anim, animAplah);

        mSeq.OnComplete(ReleaseUI);
    }

    private void PlayAnimation_Blocked()
    {
        PUtil.KillSeq(ref mSeq);
        mSeq = DOTween.Sequence();

        // SetUpdate(true) runs the sequence on unscaled time, so the popup still plays and
        // releases while the time scale is zero.
        mSeq.SetAutoKill(true).SetUpdate(true);
        anim.transform.localPosition = new Vector3(0, 35, 0);
        anim.transform.localScale = Vector3.zero;
        animAplah.alpha = 0;

        // The text fades in over 0.3 s while it pops from scale zero to 1.3 with an overshoot and
        // shakes. The fade-out starts at 0.4 s, so the sequence ends at 0.7 s.
        mSeq.Insert(0, DOVirtual.Float(0, 1, 0.3f, OnChangedLabelAlpha));
        mSeq.Insert(0, anim.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.4f).SetEase(Ease.OutBack));
        mSeq.Insert(0, anim.DOShakePosition(0.3f, new Vector3(50, 50, 0), 50, 90));
        mSeq.Insert(0.4f, DOVirtual.Float(1, 0, 0.3f, OnChangedLabelAlpha));

        mSeq.OnComplete(ReleaseUI);
    }

    private void PlayAnimation_Miss()
    {
        PUtil.KillSeq(ref mSeq);
        mSeq = DOTween.Sequence();

        mSeq.SetAutoKill(true).SetUpdate(true);
        anim.transform.localPosition = new Vector3(0, -30, 0);
        anim.transform.localScale = Vector3.one;
        animAplah.alpha = 1;

        // The text rises from -30 to 100 in 0.3 s, then bounces through 80, 95 and 85 and settles
        // at 90 by 0.6 s, when a 0.3 s fade begins; the sequence ends at 0.9 s.
        mSeq.Insert(0, anim.DOLocalMoveY(100f, 0.3f));
        mSeq.Insert(0.3f, anim.DOLocalMoveY(80f, 0.1f));
        mSeq.Insert(0.4f, anim.DOLocalMoveY(95f, 0.1f));
        mSeq.Insert(0.5f, anim.DOLocalMoveY(85f, 0.05f));
        mSeq.Insert(0.55f, anim.DOLocalMoveY(90f, 0.05f));
        mSeq.Insert(0.6f, DOVirtual.Float(1, 0, 0.3f, OnChangedLabelAlpha));

        mSeq.OnComplete(ReleaseUI);
    }

    private void PlayAnimation_Poison()
    {
        PUtil.KillSeq(ref mSeq);
        mSeq = DOTween.Sequence();

        mSeq.SetAutoKill(true).SetUpdate(true);
        anim.transform.localPosition = new Vector3(0, 100, 0);
        anim.transform.localScale = Vector3.one;

        // Alpha is not preset here; this first tween drives it from 0 up to 1 over 0.3 s.
        mSeq.Insert(0, DOVirtual.Float(0, 1, 0.3f, OnChangedLabelAlpha));
        // After the fade-in, the text drops from 100 to -40 with an accelerating ease, from 0.3 s
        // to 1.1 s. The fade starting at 0.9 s overlaps its last 0.2 s, and the sequence ends at
        // 1.2 s.
        mSeq.Insert(0.3f, anim.DOLocalMoveY(-40f, 0.8f).SetEase(Ease.InExpo));

        mSeq.Insert(0.9f, DOVirtual.Float(1, 0, 0.3f, OnChangedLabelAlpha));
        mSeq.OnComplete(ReleaseUI);
    }

    private void PlayAnimation()
    {
        PUtil.KillSeq(ref mSeq);
        mSeq = DOTween.Sequence();
        mSeq.SetAutoKill(true).SetUpdate(true);

        anim.transform.localPosition = new Vector3(0, 35, 0);
        anim.transform.localScale = Vector3.one;
        animAplah.alpha = 1;

        // The duration, the horizontal distance and the jump height below are randomised for each
        // hit, so stacked popups spread apart. For example, a distance of 250 with a positive
        // scale X becomes -250.
        float jumpDuration = UnityEngine.Random.Range(1.0f, 1.5f);
        Vector3 jumpDirection = new Vector3(UnityEngine.Random.Range(200f, 300f), 0, 0);
        if (mDirectionByScaleX > 0)
        {
            jumpDirection.x *= -1;
        }
        // A quick punch from 1.3 back to 1 within 0.1 s, after which ScaleDown sets 0.8 at 0.11 s
        // for the rest of the jump.
        mSeq.Insert(0, anim.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.05f).SetRelative(false).SetEase(Ease.Linear));
        mSeq.Insert(0.05f, anim.transform.DOScale(new Vector3(1, 1, 1), 0.05f).SetRelative(false).SetEase(Ease.Linear));
        mSeq.InsertCallback(0.11f, ScaleDown);

        mSeq.Insert(0.2f, anim.transform.DOLocalJump(jumpDirection, UnityEngine.Random.Range(100f, 150f), 1, jumpDuration).SetRelative(false)).SetEase(Ease.Linear);

        // The fade runs from 0.6 s to 0.9 s, before the jump (starting at 0.2 s and lasting 1.0 to
        // 1.5 s) ends. The text is therefore invisible for its last stretch, and the sequence
        // completes between 1.2 s and 1.7 s.
        mSeq.Insert(0.6f, DOVirtual.Float(1, 0, 0.3f, OnChangedLabelAlpha));
        mSeq.OnComplete(ReleaseUI);
    }

    private void UpdatePosition()
    {
        // Placed once per play, 0.15 world units above the target's gauge; the popup does not
        // follow the unit afterwards.
        mTnSelf.position = mTarget.gaugePosition + new Vector3(0f, 0.15f, 0f);
    }
    private void ScaleDown()
    {
        anim.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    private void OnChangedLabelAlpha(float _alpha)
    {
        animAplah.alpha = _alpha;
    }

    private void ReleaseUI()
    {
        if (mLastLabel != null)
        {
            mLastLabel.SetActive(false);
            mLastLabel = null;
        }

        // Runs on every release whatever case was played, so the heal display never stays visible
        // on a reused item.
        leafHealDisplay.Hide();
        gameObject.SetActive(false);
        onRelease(this);

    }


}
