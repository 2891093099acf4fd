/*
 * Once In_Play moves the state machine to PLAY, a coroutine sends the ranking point to the server
 * every twenty minutes of real time. A successful reply triggers a ban check. Leaving PLAY runs
 * Out_Play, which stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankingPointUpdaterManager : MonoBehaviour
{
    public static RankingPointUpdaterManager ins { get; private set; }

    PFSM mFsm;

    void Awake()
    {
        RankingPointUpdaterManager.ins = this;

        mFsm = gameObject.AddComponent<PFSM>();
    }

    void OnDestroy()
    {
        mFsm.ForceOut();

        if (RankingPointUpdaterManager.ins == this)
            RankingPointUpdaterManager.ins = null;
    }

    const float UPDATE_INTERVAL = 20 * 60; // 20분...

    public void In_Play()
    {
        // Accepting only NULL or STOP keeps repeated calls from starting a second coroutine.
        if (mFsm.currentState == EState.NULL || mFsm.currentState == EState.STOP)
        {
            mFsm.ChangeState(EState.PLAY, Out_Play);

            StartCoroutine(Co_Play());
        }
    }

    IEnumerator Co_Play()
    {
        while (true)
        {
            // 유저가 제멋대로 조작할 수 있으므로 게임 시간이 아닌 실제 시간을 사용한다.
            yield return new WaitForSecondsRealtime(UPDATE_INTERVAL);

            // The first request goes out only after a full interval, not at once.
            NetManager2.Get().Request_RankingPoint2(RankingPointUpdate_Result);
        }
    }

    void RankingPointUpdate_Result(PResult _r)
    {
        if (_r.isSuccess)
        {
            bool isBan = IxvedexETC.IsBanUser();

            if (isBan)
                IxvedexETC.TryUserBan();
        }
    }

    void Out_Play()
    {
        StopAllCoroutines();
    }
}
