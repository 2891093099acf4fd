/*
 * Returns a fixed 10 from GetRandomByDropRate; nothing here is random.
 */
using UnityEngine;

public class IxvedexGradeStone
{

    public static int GetRandomByDropRate()
    {
        return 10;
    }
}
