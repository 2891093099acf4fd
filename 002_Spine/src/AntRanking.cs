/*
 * Runs a countdown on two labels for one ranking kind, chosen by updateType: normal, best or PvP.
 * UpdateDisplay ignores its id. While the object is active, it stops any running routine and
 * starts the matching one, so at most one countdown runs per component. Each routine shows both
 * labels and puts one message in lbText1. Then, once per second of real time, it writes
 * RankingManager's remaining time into lbText2. When RankingManager reports that the ranking can
 * update, it switches lbText1 to another message, hides lbText2 and ends.
 */
using System.Collections;

using UnityEngine;

public class AntRanking : MonoBehaviour, IUpdateDisplay {

    public AntRankingUpdateType       updateType;

    public UILabel lbText1;
    public UILabel lbText2;

    private void OnDestroy()
    {
    }

    void OnDisable ()
    {
    }

    public void UpdateDisplay(int _id)
    {
        switch (updateType)
        {
            case AntRankingUpdateType.RankingRemainTime:

                // Starts only when activeSelf is true. StopAllCoroutines runs first, so repeated
                // calls restart the countdown instead of stacking.
                if (gameObject.activeSelf)
                {
                    StopAllCoroutines();
                    StartCoroutine(Routine_RankingRemainTime());
                }
                break;

            case AntRankingUpdateType.BestRankingRemainTime:

                if (gameObject.activeSelf)
                {
                    StopAllCoroutines();
                    StartCoroutine(Routine_BestRankingRemainTime());
                }
                break;

            case AntRankingUpdateType.RankingPvpRemainTime:
                if (gameObject.activeSelf)
                {
                    StopAllCoroutines();
                    StartCoroutine(Routine_RankingPvpRemainTime());
                }
                break;

            case AntRankingUpdateType.Null:
            default:
                break;
        }
    }

    IEnumerator Routine_RankingPvpRemainTime()
    {
        // Both labels are required; if either is missing, the routine ends before changing
        // anything.
        if (lbText1 == null || lbText2 == null)
        {
            yield break;
        }

        lbText1.gameObject.SetActive(true);
        lbText2.gameObject.SetActive(true);

        lbText1.text = DicMsg.ToMsg(20362);

        while (true)
        {
            // Checked before the time is written, so a ranking that can already update never shows
            // a countdown.
            if (RankingManager.CanPvpRankingUpdate())
            {
                lbText1.text = DicMsg.ToMsg(20361);
                lbText2.gameObject.SetActive(false);

                yield break;
            }

            lbText2.text = PUtil.FloatToHourMinSec(RankingManager.remainRankingPvp);

            // WaitForSecondsRealtime keeps ticking even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1);
        }
    }


    IEnumerator Routine_BestRankingRemainTime()
    {
        if (lbText1 == null || lbText2 == null)
        {
            yield break;
        }

        lbText1.gameObject.SetActive(true);
        lbText2.gameObject.SetActive(true);

        lbText1.text = DicMsg.ToMsg(20362);

        while (true)
        {
            if (RankingManager.CanBestRankingUpdate())
            {
                lbText1.text = DicMsg.ToMsg(20361);
                lbText2.gameObject.SetActive(false);

                yield break;
            }

            lbText2.text = PUtil.FloatToHourMinSec(RankingManager.remainBestRanking);
            yield return new WaitForSecondsRealtime(1);
        }
    }


    IEnumerator Routine_RankingRemainTime()
    {
        if (lbText1 == null || lbText2 == null)
        {
            yield break;
        }

        lbText1.gameObject.SetActive(true);
        lbText2.gameObject.SetActive(true);

        lbText1.text = DicMsg.ToMsg(20362);

        while (true)
        {
            if (RankingManager.CanRankingUpdate())
            {
                lbText1.text = DicMsg.ToMsg(20361);
                lbText2.gameObject.SetActive(false);

                yield break;
            }

            lbText2.text = PUtil.FloatToHourMinSec(RankingManager.remainRanking);
            yield return new WaitForSecondsRealtime(1);
        }
    }


}
