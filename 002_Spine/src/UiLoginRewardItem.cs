/*
 * One day cell of the login reward calendar. UiLoginReward.MakeItems hands it an InfoLoginReward
 * through SetData. UpdateDisplay draws the icon, day number, value text, gainable marker and
 * claimed mark from that data and from LoginRewardManager, and taps go back to
 * UiLoginReward.TryHitItem.
 */
using UnityEngine;

public class UiLoginRewardItem : MonoBehaviour
{
    InfoLoginReward mInfo;

    public AntItem2 itemUPdater;
    public UILabel lbValue;
    public GameObject now;
    public UILabel lbDay;

    public Animator animComplete;

    public InfoLoginReward info
    {
        get
        {
            return mInfo;
        }
    }

    public void SetData(InfoLoginReward _info)
    {
        mInfo = _info;
    }

    public void UpdateDisplay()
    {
        itemUPdater.UpdateItem(mInfo.itemType, 0, string.Empty);
        Update_Day();
        Update_Value();
        Update_GainAbleItem();
        Update_Complete();
    }

    /// <summary>
    /// The marker is updated only in claim mode, when the close button is hidden; in check mode it
    /// keeps its previous state.
    /// </summary>
    void Update_GainAbleItem()
    {
        if (UiLoginReward.ins.UiBtnClose.activeSelf == false)
        {
            now.SetActive(LoginRewardManager.ins.IsGainAbleOfDay(mInfo.day));
        }
    }

    void Update_Day()
    {
        lbDay.text = mInfo.day.ToString();
    }

    /// <summary>
    /// Formats a reward amount by item type: Gold with 500 gives "500G", and SkillPoint with 3
    /// gives "3sp". HeroPiece and Relic give the name looked up by _id, then "x" and the amount.
    /// Types without a case return an empty string.
    /// </summary>
    public static string GetLoginRewardValueDesc(ItemType _type, int _id, int _value)
    {
        switch (_type)
        {
            case ItemType.Gold:
                return _value + "G";

            case ItemType.Jem:
                return _value.ToString();

            case ItemType.GradeUpStone:
                return _value.ToString();

            case ItemType.SkillPoint:
                return _value + "sp";

            case ItemType.RelicRandom:
                return string.Format(DicMsg.ToMsg(Msg.RELIC_RANDOM_X_), _value);

            case ItemType.GameSpeed:
                return string.Format(DicMsg.ToMsg(Msg.HOUR_X__FAST_GAME_SPEED), _value);

            case ItemType.LoginRewardHeros:
                return DicMsg.ToMsg(Msg.GRADE_UP_REWARD);

            case ItemType.HeroPiece:
                return string.Format("{0}x{1}", IxvedexHero.GetHeroName(_id), _value);

            case ItemType.Relic:
                return string.Format("{0}x{1}",DicRelic.GetName(_id), _value);

            case ItemType.BuffAtkUp10:
                return string.Format(DicMsg.ToMsg(Msg.LOGIN_REWARD_BUFF_ITEM_DESC), _value);
        }
        return string.Empty;
    }

    void Update_Value()
    {
        lbValue.text = GetLoginRewardValueDesc(mInfo.itemType, 0, mInfo.value);
    }

    public void BtnHit()
    {
        UiLoginReward.ins.TryHitItem(this);
    }

    /// <summary>
    /// Same as BtnHit, but returns whether the day was gainable, which lets UiLoginReward.BtnClose
    /// stop at the first claim.
    /// </summary>
    public bool BtnHit2()
    {
        return UiLoginReward.ins.TryHitItem(this);
    }

    /// <summary>
    /// Shows the claimed mark for the days LoginRewardManager reports as gained.
    /// </summary>
    void Update_Complete()
    {
        animComplete.gameObject.SetActive(LoginRewardManager.ins.IsGained(info.day));
    }

    /// <summary>
    /// Activates the mark before the trigger, since an Animator on an inactive object does not
    /// play, then refreshes the gainable marker.
    /// </summary>
    public void PlayGainAnimation()
    {
        animComplete.gameObject.SetActive(true);
        animComplete.SetTrigger("play");
        Update_GainAbleItem();
    }
}
