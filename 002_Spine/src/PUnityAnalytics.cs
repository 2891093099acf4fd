/*
 * Sends custom Unity Analytics events through a lazily created singleton. Its GameObject is not
 * marked DontDestroyOnLoad, so a scene change can destroy it, and the next ins access then builds
 * a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PUnityAnalytics : MonoBehaviour
{
    private static PUnityAnalytics mIns;
    public static PUnityAnalytics ins
    {
        get
        {
            if (mIns != null)
                return mIns;

            GameObject go = new GameObject("PUnityAnalytics");
            mIns = go.AddComponent<PUnityAnalytics>();
            return mIns;
        }
    }

    private void OnDestroy()
    {
        if (mIns == this)
            mIns = null;
    }

    public void SendRebirth(int stage)
    {
        var eventName = "Rebirth";
        var eventParameters = new Dictionary<string, object>();
        eventParameters.Add("stage", stage);
        Analytics.CustomEvent(eventName, eventParameters);

    }
    public void SendPurchase(string _market, int _cost)
    {
        var eventName = "Purchase";
        var eventParameters = new Dictionary<string, object>();
        // The market name is the parameter key and the cost is its value, e.g. {"market_google":
        // 1200}.
        eventParameters.Add(_market, _cost);
        Analytics.CustomEvent(eventName, eventParameters);

    }

    /// <summary>
    /// Same event and key layout as the int overload, with a float value.
    /// </summary>
    public void SendPurchase(string _market, float _cost)
    {
        var eventName = "Purchase";
        var eventParameters = new Dictionary<string, object>();
        eventParameters.Add(_market, _cost);
        Analytics.CustomEvent(eventName, eventParameters);
    }
}
