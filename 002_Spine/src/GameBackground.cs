/*
 * Keeps one instantiated copy of a background prefab as its child. Init clears the cached index,
 * so its background is rebuilt even if unchanged. ChangeBackground skips rebuilding when the index
 * matches a live copy.
 */
using UnityEngine;

/// <summary>
/// Battle background: one background per band of STAGES_PER_BACKGROUND stages, cycling through
/// backgrounds. With _isIndex the number is the background index itself (PvP uses 4).
/// </summary>
public class GameBackground : MonoBehaviour
{
    public static GameBackground ins { get; private set; }

    const int STAGES_PER_BACKGROUND = 10;

    public GameObject[] backgrounds;

    GameObject mCurrent;
    int mCurrentIndex = -1;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Init(int _stage, bool _isIndex = false)
    {
        mCurrentIndex = -1;
        ChangeBackground(_stage, _isIndex);
    }

    public void ChangeBackground(int _stage, bool _isIndex = false)
    {
        if (backgrounds == null || backgrounds.Length == 0)
        {
            return;
        }

        // Stages 1 to 10 give 0 and 11 gives 1; stage 0 or below also gives 0.
        int _index = _isIndex ? _stage : Mathf.Max(0, _stage - 1) / STAGES_PER_BACKGROUND;
        // Wraps around the array: with 3 backgrounds, stage 35 gives 3, which becomes 0.
        _index = Mathf.Abs(_index) % backgrounds.Length;
        if (_index == mCurrentIndex && mCurrent != null)
        {
            return;
        }

        if (mCurrent != null)
        {
            // Unity's Destroy is deferred to the end of the frame, so the old and new copies
            // briefly coexist.
            Destroy(mCurrent);
        }
        mCurrentIndex = _index;
        mCurrent = Instantiate(backgrounds[_index], transform);
        mCurrent.SetActive(true);
    }
}
