/*
 * Runs a repeating ban check with a PFSM state machine. In_Play enters PLAY and starts Co_Play,
 * which later moves to BAN_CHECK. That state asks the server for ban info. If the request succeeds
 * and the user is banned, control passes to IxvedexETC.TryUserBan. Otherwise, including when the
 * request fails, In_Play restarts the cycle.
 */
using UnityEngine;
using System.Collections;

public class UserBanManager : MonoBehaviour 
{
    public static UserBanManager ins { get; private set; }
    
    void Awake()
    {        
        ins = this;
        mFsm = gameObject.AddComponent<PFSM>();                        
    }
    void OnDestroy()
    {
        mFsm.ForceOut();
        if (ins == this)
        {
            ins = null;
        }
    }

    private PFSM mFsm;
    

    const float BAN_CHECK_TIME = 180f;
    public bool isFirstCheck;

    #region Play
    public void In_Play()
    {
        mFsm.ChangeState(EState.PLAY, Out_Play);       
        StartCoroutine(Co_Play());
    }

    public void In_BanCheck()
    {        
        mFsm.ChangeState(EState.BAN_CHECK, null);

        // The server is asked only when PLAY was the previous state. Entering BAN_CHECK from any
        // other state returns straight to PLAY.
        if(mFsm.preState == EState.PLAY)
        {
            NetManager2.Get().Request_BanInfo(DataManager.gameId, (PResult _r)=>
            {
                if(_r.isSuccess)
                {
                    if(IxvedexETC.IsBanUser())
                    {
                        IxvedexETC.TryUserBan();
                    }
                    else
                    {
                        In_Play();
                    }
                }
                else
                {
                    In_Play();
                }
            });
        }
        else
        {
            In_Play();
        }
        
    }

    /// <summary>
    /// The first check comes 10 real-time seconds after entering PLAY. After that, each cycle waits
    /// 10 + 180 = 190 seconds before checking.
    /// </summary>
    IEnumerator Co_Play()
    {
        

        yield return new WaitForSecondsRealtime(10f);
        if(!isFirstCheck)
        {
            isFirstCheck = true;
            In_BanCheck();
            yield break;
        }

        yield return new WaitForSecondsRealtime(BAN_CHECK_TIME);
        In_BanCheck();
    }
    /// <summary>
    /// Registered as PLAY's exit callback, so a pending Co_Play wait stops when the state changes.
    /// </summary>
    void Out_Play()
    {
        StopAllCoroutines();
    }
    #endregion
}
