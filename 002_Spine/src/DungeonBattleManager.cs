/*
 * Holds only a scene singleton reference: Awake registers the instance and OnDestroy clears it if
 * it is still the current one.
 */
using UnityEngine;

public class DungeonBattleManager : MonoBehaviour
{
    public static DungeonBattleManager ins { get; private set; }
    void Awake()
    {
        ins = this;
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}
