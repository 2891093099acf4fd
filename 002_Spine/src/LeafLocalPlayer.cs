/*
 * Shows one player resource from DataManager.ins in a label: grade-up stone, skill point, gold or
 * jewel count. When updateWhenChanged is set, the component stays current by subscribing to the
 * matching DataManager change event. It subscribes in OnEnable or on UpdateDisplay and
 * unsubscribes in OnDisable. Event handlers only rewrite lbTarget, so the label must already be
 * assigned or attached by an earlier UpdateDisplay.
 */
using UnityEngine;

public enum LeafLocalPlayerType
{
    GradeUpStone,
    SkillPoint,
    Gold,
    Jem,
}

public class LeafLocalPlayer : MonoBehaviour
{
    public LeafLocalPlayerType updateType;
    public UILabel lbTarget;
    /// <summary>
    /// True from AddEvent until RevEvent. It is set even when DataManager.ins was null and no
    /// handler was attached, and it stops a second subscription.
    /// </summary>
    bool mActiveEvent = false;
    /// <summary>
    /// When false, the label changes only through explicit UpdateDisplay calls.
    /// </summary>
    public bool updateWhenChanged = true;
    
    void AttachLabel()
    {
        if (lbTarget == null)
        {
            lbTarget = GetComponent<UILabel>();
        }
    }         
    
    /// <summary>
    /// Includes inactive children; AddEvent skips subscribing for those whose own activeSelf is
    /// false.
    /// </summary>
    public static void UpdateAll(Transform _tn)
    {
        LeafLocalPlayer[] scripts = _tn.GetComponentsInChildren<LeafLocalPlayer>(true);
        foreach (var item in scripts)
        {
            item.UpdateDisplay();
        }
    }     

    void OnEnable()
    {
        AddEvent();
    }

    void OnDisable()
    {
        RevEvent();
    }

    /// <summary>
    /// Subscribes to the single event matching updateType. Returns early for an inactive object,
    /// when live updates are off, or when already subscribed, so UpdateDisplay can call it every
    /// time without stacking handlers.
    /// </summary>
    void AddEvent()
    {
        if (gameObject.activeSelf == false)
            return;

        if (updateWhenChanged == false)
            return;

        if (mActiveEvent == true)
            return;

        mActiveEvent = true;
        switch (updateType)
        {
            case LeafLocalPlayerType.Gold:
                if (DataManager.ins != null)
                {
                    DataManager.ins.onChangedGold += OnChangedGold;
                }
                break;
            
            case LeafLocalPlayerType.Jem:
                if (DataManager.ins != null)
                {
                    DataManager.ins.onChangedJem += OnChangedJem;
                }                
                break;            
            
                
            case LeafLocalPlayerType.GradeUpStone:
                if (DataManager.ins != null)
                {
                    DataManager.ins.onChangedGradeStone += OnChangedGradeStone;
                }
                break;
            
            
            case LeafLocalPlayerType.SkillPoint:
                if (DataManager.ins != null)
                {
                    DataManager.ins.onChangedSkillPoint += OnChangedSkillPoint;
                }                
                break;
        }
    }

    /// <summary>
    /// Clears the flag first, then removes the handler matching updateType, but only if
    /// DataManager.ins still exists.
    /// </summary>
    void RevEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;
            
            switch (updateType)
            {
                case LeafLocalPlayerType.Gold:
                    if (DataManager.ins != null)
                    {
                        DataManager.ins.onChangedGold -= OnChangedGold;
                    }
                    break;
            
                case LeafLocalPlayerType.Jem:
                    if (DataManager.ins != null)
                    {
                        DataManager.ins.onChangedJem -= OnChangedJem;
                    }                
                    break;            
            
                
                case LeafLocalPlayerType.GradeUpStone:
                    if (DataManager.ins != null)
                    {
                        DataManager.ins.onChangedGradeStone -= OnChangedGradeStone;
                    }
                    break;
            
            
                case LeafLocalPlayerType.SkillPoint:
                    if (DataManager.ins != null)
                    {
                        DataManager.ins.onChangedSkillPoint -= OnChangedSkillPoint;
                    }                
                    break;
            }
        }
    }

    void OnChangedGold()
    {
        UpdateDisplay_Gold();
    }
    
    void OnChangedJem()
    {
        UpdateDisplay_Jem();
    }    
    
    /// <summary>
    /// The value passed by the event is ignored; the label rereads DataManager.ins.gradeStone.
    /// </summary>
    void OnChangedGradeStone(BigInt _v)
    {
        UpdateDisplay_GradeUpStone();
    }


    void OnChangedSkillPoint()
    {
        UpdateDisplay_SkillPoint();
    }

    /// <summary>
    /// Subscribes if needed, attaches the label, then draws the current value once.
    /// </summary>
    public void UpdateDisplay()
    {
        AddEvent();
        switch (updateType)
        {
            case LeafLocalPlayerType.GradeUpStone:
                AttachLabel();
                UpdateDisplay_GradeUpStone();
                break;
            
            case LeafLocalPlayerType.SkillPoint:
                AttachLabel();
                UpdateDisplay_SkillPoint();
                break;
            
            case LeafLocalPlayerType.Gold:
                AttachLabel();
                UpdateDisplay_Gold();
                break;
            
            case LeafLocalPlayerType.Jem:
                AttachLabel();
                UpdateDisplay_Jem();
                break;
        }
    }

    void UpdateDisplay_GradeUpStone()
    {
        lbTarget.text = DataManager.ins.gradeStone.ToGameDisplay();
    }

    void UpdateDisplay_SkillPoint()
    {
        lbTarget.text = DataManager.ins.skillPoint.ToGameDisplay();
    }

    void UpdateDisplay_Gold()
    {
        lbTarget.text = DataManager.ins.gold.ToGameDisplay();
    }
    
    /// <summary>
    /// Jewels use plain ToString, while the other resources use ToGameDisplay formatting.
    /// </summary>
    void UpdateDisplay_Jem()
    {
        lbTarget.text = DataManager.ins.jewel.ToString();
    }  
}
