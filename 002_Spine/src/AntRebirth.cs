/*
 * Writes rebirth text into a label, chosen by updateType. One case puts the best stage step reward
 * message into lbTarget. The other puts a story rebirth guide into the UILabel on target1.
 * UpdateDisplay stores its argument and then dispatches by updateType.
 */
using UnityEngine;

public class AntRebirth : MonoBehaviour, IUpdateDisplay
{
    public AntRebirthUpdateType updateType;
    int mValue;

    public GameObject target1;
    public GameObject target2;
    public GameObject target3;

    public UILabel lbTarget;

    public void UpdateDisplay(int _n)
    {
        mValue = _n;

        switch (updateType)
        {
            case AntRebirthUpdateType.DescStageReward:
                Update_DescStageReward();
                break;
            case AntRebirthUpdateType.Guide_StoryRebirth:
                Update_Guide_StoryRebirth();
                break;

            default:
                break;
        }
    }

    void Update_DescStageReward()
    {
        if (lbTarget == null)
            return;

        lbTarget.text = string.Format(DicMsg.ToMsg(20343), DataManager.ins.bestStageStepRebirth);
    }

    void Update_Guide_StoryRebirth()
    {
        UILabel label = GetLabel(target1);
        if (null == label)
            return;

        // There are three outcomes: empty text when the stage is not locked by the scenario, one
        // message when the current stage is a loop stage, and otherwise a message naming the stage
        // at which story rebirth is possible.
        if (IxvedexStage.IsStageLockByScenario() == false)
        {
            label.text = string.Empty;
        }
        else if (IxvedexStage.IsLoopStage(DataManager.ins.stage) == true)
        {
            label.text = DicMsg.ToMsg(20247);
        }
        else
        {
            label.text = string.Format(DicMsg.ToMsg(20248), IxvedexStage.GetCanStoryRebirthStage());
        }
    }


    UILabel GetLabel(GameObject _target)
    {
        if (null == _target)
            return null;

        // Not cached: the label is looked up on every call, and the result is null if the target
        // has no UILabel.
        return _target.GetComponent<UILabel>();
    }
}
