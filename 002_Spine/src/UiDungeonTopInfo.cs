/*
 * Dungeon top bar that refreshes its child displays with the value 0 and starts or stops the
 * AntDungeonPlayTime timer on request; its static instance is cleared only if unchanged.
 */
using UnityEngine;

public class UiDungeonTopInfo : MonoBehaviour
{
    public AntDungeonPlayTime dungeonPlayTime;

    public static UiDungeonTopInfo ins { get; private set; }

    

    void Awake()
    {
        ins = this;
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }

    }


  
    public void UpdateDisplay()
    {
        PUtil.UpdateDisplayAll(transform, 0);
    }


    public void StartTimer()
    {
        dungeonPlayTime.Play();
    }
    public void StopTimer()
    {
        dungeonPlayTime.Stop();
    }
}
