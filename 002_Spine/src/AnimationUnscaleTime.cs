/*
 * Plays a legacy Animation clip by setting its normalized time each frame from unscaled delta
 * time, so it advances even when Time.timeScale is zero. Play raises the playing flag, stops any
 * earlier run and starts the coroutine. The flag drops when a non-looping clip reaches its end or
 * the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationUnscaleTime : MonoBehaviour
{

    private Animation mAnim;
    private bool mIsPlaying;

    //
    void Awake()
    {
        Link();
    }

    void Link()
    {
        if (mAnim == null)
        {
            mAnim = gameObject.GetComponent<Animation>();
        }
    }

    public bool isPlaying
    {
        get { return mIsPlaying; }
    }

    public void Play(string _animationName)
    {
        mIsPlaying = true;
        StopAllCoroutines();
        StartCoroutine(Co_Play( _animationName));
    }

    void OnDisable()
    {
        mIsPlaying = false;
    }

    IEnumerator Co_Play(string _animationName)
    {
        AnimationState _currentState = mAnim[_animationName];
        mAnim.Play(_animationName);

        float _elapsedTime = 0;
        while (true)
        {
            // The clip position is set by hand from unscaled time: for example, 1 s elapsed on a 2
            // s clip gives 0.5.
            _currentState.normalizedTime = _elapsedTime / _currentState.length;

            if (_currentState.normalizedTime >= 1)
            {
                if (_currentState.wrapMode == WrapMode.Loop)
                {
                    _elapsedTime = 0;
                }
                else
                {
                    break;
                }
            }
            else
            {
                _elapsedTime += Time.unscaledDeltaTime;
                yield return null;
            }
        }

        mIsPlaying = false;
    }


}
