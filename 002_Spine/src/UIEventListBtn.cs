/*
 * Shows the body while the current time lies between the event start and end. It checks once on
 * Start and again every 60 real seconds, and the loop stops for good once the end time has passed,
 * without a final Check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEventListBtn : MonoBehaviour
{
    public GameObject body;

    private void Start()
    {
        StartCoroutine(Co_EventCheck());
    }

    IEnumerator Co_EventCheck()
    {
        Check();
        while (true)
        {
            yield return new WaitForSecondsRealtime(60f);
            if (IxvedexCal.IsEndTime(HotTimeEventManager.ins.ThanksGive_Day_End))
            {
                yield break;
            }
            Check();
        }
    }

    public void Check()
    {
        if (IxvedexCal.IsInTime(HotTimeEventManager.ins.ThanksGive_Day_Start,
            HotTimeEventManager.ins.ThanksGive_Day_End))
        {
            body.SetActive(true);
        }
        else
        {
            body.SetActive(false);
        }
    }
}
