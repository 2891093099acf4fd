/*
 * canSurvey is true only with at least 5 rebirths and stage 50 or higher.
 */
using UnityEngine;


public class IxvedexOneStoreBeta
{
    public static bool canSurvey
    {
        get
        {
            if (DataManager.ins.rebirthCount < 5)
                return false;

            if (DataManager.ins.stage < 50)
                return false;

            return true;
        }
    }
    public static void OpenSurvey()
    {
    }
}
