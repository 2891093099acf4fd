/*
 * Shows an icon while any hot-time entries are active and gathers their descriptions for the
 * resource popup. In_Start checks once at once, then starts a coroutine that rechecks every 60
 * seconds of real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiHotTimeEvent : MonoBehaviour
{
#region static
    public static UiHotTimeEvent ins { get; private set; }
#endregion

#region user field

    public List<InfoHottime> hottimes;

    public GameObject icon;

    public UiGetResource getResource;
#endregion

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public void In_Start()
    {
        HotTime_Check();

        StartCoroutine(CoHotTime_Check());
    }

    public void HotTime_Check()
    {
        // Entries active at the current PRealDate.Time, kept in the public hottimes list.
        hottimes = DicHottime.IsHotTimes(PRealDate.Time);

        if (hottimes.Count != 0)
        {
            icon.SetActive(true);

            // The first description replaces lbstr and later ones are appended after a newline, so
            // two entries give two lines.
            for (int i = 0; i < hottimes.Count; i++)
            {
                if (i == 0)
                {
                    getResource.lbstr = hottimes[i].desc;
                }
                else
                {
                    getResource.lbstr += "\n" + hottimes[i].desc;
                }
            }
        }
        else 
        {
            icon.SetActive(false);
        }
    }



    IEnumerator CoHotTime_Check()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(60f);

            HotTime_Check();
        }
    }
}
