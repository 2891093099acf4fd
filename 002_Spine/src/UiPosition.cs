/*
 * Registers UI anchors in a static map keyed by EUiPosition, so other code can read their world
 * positions or make them pulse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class UiPosition : MonoBehaviour
{
    public EUiPosition uiPosition;
    /// <summary>
    /// The map is shared across instances; a later Awake with the same key replaces the earlier
    /// entry.
    /// </summary>
    static Dictionary<EUiPosition, UiPosition> mDicUiPosition = new Dictionary<EUiPosition, UiPosition>();
    private Transform mTn;

    private DG.Tweening.Sequence mSeqGoldIcon;

    public static Vector3 targetBtnPiece
    {
        get
        {
            // The dictionary indexer throws KeyNotFoundException if no anchor registered this key.
            return mDicUiPosition[EUiPosition.HERO_PIECE].position;
        }
    }

    public static Vector3 targetBtnGold
    {
        get
        {
            return mDicUiPosition[EUiPosition.GOLD].position;
        }
    }

    public static void FocusTo(EUiPosition _euiPosition)
    {
        // The null check catches a registered anchor whose object was destroyed, since Unity's ==
        // reports destroyed objects as null; an unregistered key throws before reaching it.
        if(mDicUiPosition[_euiPosition] != null)
        {
            mDicUiPosition[_euiPosition].Focus();
        }
    }

    public Vector3 position
    {
        get
        {
            return mTn.position;
        }
    }

    public void Focus()
    {
        // Killing the running sequence and resetting the scale stops repeated calls from stacking.
        // Each pulse grows to 1.5 over 0.1 s and returns to normal over 0.1 s.
        PUtil.KillSeq(ref mSeqGoldIcon);
        mSeqGoldIcon = DG.Tweening.DOTween.Sequence();
        mTn.localScale = Vector3.one;

        mSeqGoldIcon.Append
        (
            mTn.DOScale(new Vector3(1.5f,1.5f,1f), 0.1f).SetRelative(false)
        );
        mSeqGoldIcon.Append
        (
            mTn.DOScale(Vector3.one, 0.1f).SetRelative(false)
        );
    }

    void Awake()
    {
        mTn = transform;
        if(!mDicUiPosition.ContainsKey(uiPosition))
        {
            mDicUiPosition.Add(uiPosition, this);
        }
        else
        {
            mDicUiPosition[uiPosition] = this;
        }
    }
}
