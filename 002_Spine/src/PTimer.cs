/*
 * Counts down to an end time in one-second steps using a self-owned GameObject. Create spawns the
 * object and starts CountDown, which measures the remaining seconds against PRealDate.Time and
 * runs a coroutine. The coroutine reports each tick, then calls onFinished and destroys the
 * object.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 종료 시간까지 1초 단위로 카운트다운한다.
/// </summary>
public class PTimer : MonoBehaviour
{
    /// <summary>
    /// 종료될 시간을 넣어준다.
    /// </summary>
    /// <param name="endTime"></param>
    /// <returns></returns>
    public static PTimer Create(DateTime endTime, Action<double> onChanged, Action onFinished)
    {
        GameObject go = new GameObject("Timer");
        PTimer timer = go.AddComponent<PTimer>();
        timer.CountDown(endTime, onChanged, onFinished);
        return timer;
    }

    public void CountDown(DateTime endTime, Action<double> onChanged, Action onFinished)
    {
        DateTime now = PRealDate.Time;

        // 종료시간 - 시작시간 = 남은시간
        TimeSpan ts = endTime - now;

        double reamin = ts.TotalSeconds;

        StartCoroutine(CountDownRoutine(reamin, onChanged, onFinished));
    }

    /// <summary>
    /// 즉시 파괴
    /// </summary>
    public void Kill()
    {
        // Destroying at once also stops the coroutine, so onFinished is not called.
        DestroyImmediate(gameObject);
    }

    IEnumerator CountDownRoutine(double time, Action<double> onChanged, Action onFinished)
    {
        // Example: 2.5 s left reports 1.5, then 0.5, then -0.5 clamped to 0, and finishes. An end
        // time already past skips the loop, so onFinished runs during CountDown itself.
        // WaitForSeconds uses scaled time, so the countdown pauses when timeScale is 0.
        while (time > 0)
        {
            yield return new WaitForSeconds(1f);

            time--;

            if (time < 0)
            {   
                time = 0;
            }

            PUtil.Toss(onChanged, time);
        }

        PUtil.Toss(onFinished);
        Destroy(gameObject);
    }
}
