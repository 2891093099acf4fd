/*
 * One row of the achievement list. SetInfo binds the achievement data, and UpdateDisplay chooses
 * which overlay to show from AchievementManager's state. A completion event for the same id
 * redraws the row while it is active.
 */
using UnityEngine;

public class UiAchievementItem : MonoBehaviour
{
    private InfoAchievement mInfo;


    public int id {get {return mInfo.id;}}

    private AchievementItem mItem;


    public GameObject goBlind;
    public GameObject goMax;

    bool mActiveEvent;

    public void SetInfo(InfoAchievement _info, AchievementItem _item)
    {
        mInfo = _info;

        mItem = _item;
    }


    public void Init()
    {
        AddEvent();
    }
    

    private void OnDestroy()
    {
        RevEvent();
    }


    /// <summary>
    /// Max takes priority over complete. A maxed row shows only goMax, a completed row shows
    /// neither overlay, and any other row is covered by goBlind.
    /// </summary>
    public void UpdateDisplay()
    {

        if (AchievementManager.IsMax(mInfo.id) == true)
        {
            goBlind.SetActive(false);
            goMax.SetActive(true);
        }
        else if (AchievementManager.IsComplete(mInfo.id) == true)
        {
            goMax.SetActive(false);
            goBlind.SetActive(false);
        }
        else
        {
            goMax.SetActive(false);
            goBlind.SetActive(true);   
        }
        
        Leaf_Achievement.UpdateAll(transform, mInfo.id);
    }


    /// <summary>
    /// Forwards to UiAchievements, which claims this row's reward and then redraws the row.
    /// </summary>
    public void HitItem()
    {
        UiAchievements.ins.HitItem(this);
    }



    private void AddEvent()
    {
        if(mActiveEvent == false)
        {
            mActiveEvent = true;

            AchievementManager.ins.onCompleteSomeAchievement += OnCompleteAnyAchievement;
        }
    }

    
    private void RevEvent()
    {
        if(mActiveEvent == true)
        {
            mActiveEvent = false;
            
            if (AchievementManager.ins != null)
            {
                AchievementManager.ins.onCompleteSomeAchievement -= OnCompleteAnyAchievement;
            }
        }
    }

    private void OnCompleteAnyAchievement(int _id)
    {
        // Only the row whose id matches is redrawn, and only while its object is active.
        if(gameObject.activeSelf && mInfo.id == _id)
        {
            UpdateDisplay();
        }
    }

}
