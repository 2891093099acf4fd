/*
 * Shows a bonus amount for the event shop. updateType chooses between the gem and grade-stone
 * messages, and any other type leaves the label unchanged.
 */
using UnityEngine;

/// <summary>
/// Tiara Event 보상 보여줄 아이템
/// </summary>
public class Leaf_Shop_Bonus : MonoBehaviour, IUpdateDisplay
{
    public EventUpdateType updateType;
    public UILabel lbLabel;
    public void UpdateDisplay(int _n)
    {
        switch (updateType)
        {
            case EventUpdateType.JEM:
                UpdateBonusJem(_n);
                break;
            case EventUpdateType.GRADESTONE:
                UpdateBonusGradeStone(_n);
                break;
            default:
            
                break;
        }
    }

    void UpdateBonusJem(int _value)
    {
        FindLabel();
        // Integer division by 10 drops the remainder, so 150 shows 15 and 25 shows 2.
        lbLabel.text = string.Format(DicMsg.ToMsg(20405), _value/10);
    }
    void UpdateBonusGradeStone(int _value)
    {
        FindLabel();
        lbLabel.text = string.Format(DicMsg.ToMsg(20406), _value/10);
    }

    /// <summary>
    /// If no label is assigned, the one on this object is used. This runs before each write, so the
    /// field can be left empty in the prefab.
    /// </summary>
    void FindLabel()
    {
        if (lbLabel == null)
        {
            lbLabel = GetComponent<UILabel>();
        }
    }
}
