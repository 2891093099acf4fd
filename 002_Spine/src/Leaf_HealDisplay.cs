/*
 * Shows a healed amount as one label per character and adds the animation to a DOTween sequence
 * the caller owns. The characters are first laid out in a centered row. Each one then flies and
 * scales in from a shared start point, staggered by 0.2 s. After a pause, an alpha tween fades
 * everything through the AnimatedAlpha the caller supplies.
 */
using DG.Tweening;
using UnityEngine;

public class Leaf_HealDisplay : MonoBehaviour
{
    public UILabel[]            items;
    public int                  mMaxIndex;
    public float                mTotalSize;
    public AnimatedAlpha        mAnimAlpha;

    /// <summary>
    /// The sequence is passed by ref. The tweens are added to the caller's sequence, and the caller
    /// must play it.
    /// </summary>
    public void Play(ref Sequence _seq, BigInt _healPoint, Transform _tnAnim, AnimatedAlpha _animAplha)
    {
        gameObject.SetActive(true);
        _tnAnim.localPosition = new Vector3(0f, 0f, 0f);
        _tnAnim.localScale = Vector3.one;

        transform.localPosition = Vector3.zero;

        // Start point for every character: the world position at this object's reset origin, with
        // y forced to -1.
        Vector3 vRead = transform.position;
        vRead.y = -1f;

        mAnimAlpha = _animAplha;
        string sText = _healPoint.ToGameDisplay();
        // Characters beyond the label count are dropped. With text "12345" and 4 labels, only
        // "1234" is shown.
        mMaxIndex = Mathf.Min(sText.Length, items.Length);
        mTotalSize = 0f;

        //set Position
        for (int i = 0; i < items.Length; i++)
        {
            if (i >= mMaxIndex)
            {
                items[i].gameObject.SetActive(false);
                continue;
            }

            items[i].gameObject.SetActive(true);
            items[i].text = sText[i].ToString();
            items[i].transform.localPosition = new Vector3(mTotalSize, 0f, 0f);
            // Labels are spaced with a 10-unit gap, and no gap follows the last one. Three 20-wide
            // labels sit at x 0, 30 and 60, for a total width of 80.
            if (i < mMaxIndex - 1)
            {
                mTotalSize += (items[i].localSize.x + 10f);
            }
            else
            {
                mTotalSize += items[i].localSize.x;
            }
            
        }
        // Centers the row. A total width of 80 puts this object at x -40, y 60.
        transform.localPosition = new Vector3(-mTotalSize * 0.5f, 60f, 0f);
        _animAplha.alpha = 1f;

        for (int i = 0; i < mMaxIndex; i++)
        {
            // Read after the row has been centered, so this is the character's final world
            // position. The tween moves it back there.
            Vector3 vTargetPosOrg = items[i].transform.position;
            items[i].transform.position = vRead;
            items[i].transform.localScale = Vector3.zero;

            // Character i starts at i*0.2 s and takes 0.4 s, so three characters finish at 0.8 s.
            _seq.Insert(i * 0.2f,
                items[i].transform.DOMove(vTargetPosOrg, 0.4f).SetRelative(false).SetEase(Ease.OutBack));

            _seq.Insert(i * 0.2f,
                items[i].transform.DOScale(Vector3.one, 0.4f).SetRelative(false).SetEase(Ease.OutBack));
        }

        // The pause and the fade are appended after everything already in the sequence, not only
        // after these characters.
        _seq.AppendInterval(0.5f);
        _seq.Append(DOVirtual.Float(1f, 0f, 0.3f, OnChangedLabelAlpha));
    }

    void OnChangedLabelAlpha(float _alpha)
    {
        // Fades the AnimatedAlpha stored by the last Play call.
        mAnimAlpha.alpha = _alpha;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
