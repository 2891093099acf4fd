/*
 * Keeps one UI notice in step with game state. For RebirthLoop it shows or hides target1 by
 * whether DataManager's current stage is a loop stage. For DungeonTicketAll it writes the dungeon
 * ticket count into a UILabel on target1. A refresh runs on enable once Start or
 * BehaveUpdateDisplay has marked the component initialized, and with loopUpdate a coroutine
 * repeats it every updateInterval seconds of real time. Disabling or destroying the object stops
 * that coroutine and clears its flag, so the next enable can start it again.
 */
using System.Collections;
using UnityEngine;

public class AntNotice : MonoBehaviour
{
    public bool updateWithOnEnable = true;
    public float updateInterval = 1;
    public AntNoticeUpdateType updateType;
    public bool loopUpdate;

    public GameObject target1;
    public GameObject target2;
    public GameObject target3;

    /// <summary>
    /// Stays false until Start or BehaveUpdateDisplay runs. Unity calls OnEnable before Start on
    /// first activation, so that early call refreshes nothing.
    /// </summary>
    bool mInitlized;
    int mValue;
    /// <summary>
    /// True while the repeat coroutine runs; it stops a second one from starting and tells
    /// StopLoopUpdate there is something to stop.
    /// </summary>
    bool mActiveAutoUpdate;
    UILabel mLabel;

    void OnEnable ()
    {
        if (updateWithOnEnable && mInitlized == true)
        {
            BehaveUpdateDisplay();
        }
    }

    void Start()
    {
        // Set before calling OnEnable so that this first call actually refreshes.
        mInitlized = true;
        OnEnable();
    }

    void OnDisable()
    {
        StopLoopUpdate();
    }

    void OnDestroy()
    {
        StopLoopUpdate();
    }

    void PlayLoopUpdate()
    {
        // activeInHierarchy is required because Unity cannot start a coroutine on an inactive
        // object.
        if (!mActiveAutoUpdate && loopUpdate && gameObject.activeInHierarchy)
        {
            mActiveAutoUpdate = true;

            switch (updateType)
            {
                case AntNoticeUpdateType.RebirthLoop:
                case AntNoticeUpdateType.DungeonTicketAll:
                    StartCoroutine(UpdaterRoutine());
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator UpdaterRoutine()
    {
        while (true)
        {
            // A real-time wait, so the interval ignores Time.timeScale; with updateInterval 1 the
            // display refreshes about once a second.
            yield return new WaitForSecondsRealtime(updateInterval);
            UpdateDisplay();
        }
    }

    void StopLoopUpdate()
    {
        if (mActiveAutoUpdate == true)
        {
            mActiveAutoUpdate = false;

            switch (updateType)
            {
                case AntNoticeUpdateType.RebirthLoop:
                case AntNoticeUpdateType.DungeonTicketAll:
                    // StopAllCoroutines also ends any other coroutine running on this component.
                    StopAllCoroutines();
                    break;
                default:
                    break;
            }
        }
    }

    public void UpdateDisplay()
    {
        switch (updateType)
        {
            case AntNoticeUpdateType.RebirthLoop:
                Update_RebirthLoop();
                break;
            case AntNoticeUpdateType.DungeonTicketAll:
                Update_DungeonTicketAll();
                break;
            default:
                break;
        }
    }

    public void BehaveUpdateDisplay()
    {
        mInitlized = true;
        UpdateDisplay();

        if (loopUpdate)
            PlayLoopUpdate();
    }

    

    void Update_RebirthLoop()
    {
        if (target1 == null)
            return;

        if (DataManager.ins != null && IxvedexStage.IsLoopStage(DataManager.ins.stage) == true)
        {
            PUtil.SetActive(target1, true);
        }
        else
        {
            PUtil.SetActive(target1, false);
        }
    }

    void Update_DungeonTicketAll()
    {
        Find_UILabel(target1);

        if (mLabel != null && TicketManager.ins != null)
        {
            // A ticket count of 3 is shown as "x3".
            mLabel.text = "x" + TicketManager.ins.GetDungunTicket();
        }

    }

    /// <summary>
    /// Caches the first UILabel found; later calls keep it even if target1 is changed.
    /// </summary>
    void Find_UILabel(GameObject _go)
    {
        if (mLabel == null && _go != null)
        {
            mLabel = _go.GetComponent<UILabel>();
        }
    }
}
