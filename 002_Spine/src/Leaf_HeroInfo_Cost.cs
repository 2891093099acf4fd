/*
 * Shows what the hero has against what it needs for a rating-up, star-up or skill-up. updateTarget
 * and costShowType choose the case. UpdateDisplay stores the hero id that every refresh reads. It
 * does nothing while the object is inactive in the hierarchy. The first call after activation
 * starts a loop that refreshes every 0.5 s of real time, and later calls refresh at once.
 * OnDisable clears the flag, so the next call starts the loop again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 영웅정보 UI에 비용을 표시할 때 사용 
/// </summary>
public class Leaf_HeroInfo_Cost : MonoBehaviour, Leaf_HeroInfo
{
    public UpdateTarget updateTarget;
    public CostShowType costShowType;
    public UILabel lbGold;
    public UILabel lbHeroCount;
    public UILabel lbGradeSton;
    public UILabel lbSkillPoint;

    public UILabel lbSkillNextPercent;
    public UILabel lbSkillCurrentPercent;

    /// <summary>
    /// Hero id read by every refresh, including the ones the coroutine runs.
    /// </summary>
    int mHeroId;
    /// <summary>
    /// True while the refresh loop is believed to be running.
    /// </summary>
    bool mActive = false;


    public void UpdateDisplay(int _heroId)
    {
        mHeroId = _heroId;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (!mActive)
        {
            mActive = true;
            StartCoroutine(UpdateRoutine());
        }
        else
        {
            UpdateDisplay_Cost();
        }
    }

    void OnDisable()
    {
        mActive = false;
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            UpdateDisplay_Cost();
            // Real-time wait, so the refresh keeps going when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }


    void UpdateDisplay_Cost()
    {
         switch (updateTarget)
        {
            // Only HAVE_NEED is handled for each target. Any other show type leaves the labels as
            // they were.
            case UpdateTarget.HeroRatingUp:
                switch (costShowType)
                {
                    case CostShowType.HAVE_NEED:
                        {
                            BigInt myGold = DataManager.ins.gold;
                            BigInt myStone = DataManager.ins.gradeStone;

                            // Gold is read here, but only the grade stone is shown for this
                            // target.
                            int requireGradeStone = IxvedexHero.CalGradeUpStone(mHeroId);

                            UpdateDisplay_Cost_HaveNeed_GradeStone(myStone, (BigInt)requireGradeStone);
                        }
                        break;
                }
                break;
            case UpdateTarget.HeroStarUp:
                {
                    switch (costShowType)
                    {
                        case CostShowType.HAVE_NEED:
                            {
                                int myHeroCount = IxvedexHero.GetHeroCount(mHeroId);

                                int requireHeroCount = IxvedexHero.Cal_Start_ToUpgrade(mHeroId);

                                UpdateDisplay_Cost_HaveNeed_Hero(myHeroCount, requireHeroCount);
                            }
                            break;
                    }
                }break;
            case UpdateTarget.HeroSkillUp:
                switch (costShowType)
                {
                    case CostShowType.HAVE_NEED:
                        {
                            BigInt myPoint = DataManager.ins.skillPoint;
                            BigInt needPoint = IxvedexHero.Cal_Skillpoint_ToUpgrade(mHeroId);

                            UpdateDisplay_Cost_HaveNeed_SkillPoint(myPoint, needPoint);
                            // Skill-up also updates the current skill percent label.
                            UpdateDisplay_SkillPercent_Upgrade(mHeroId);
                        }
                        break;
                }
                break;
            default:
               
                break;
        }

    }


    void UpdateDisplay_Cost_HaveNeed_Gold(BigInt _hasGold, BigInt _needGold)
    {
        // Text uses NGUI color tags. When there is enough, the whole "have / need" is one color.
        // When short, only the held amount changes color, so having 3 of 5 gives "[FF3601FF]3[-] /
        // [E5E543FF]5[-]".
        string sColor = null;
        if (_hasGold >= _needGold)
        {
            sColor = "[E5E543FF]{0} / {1}[-]";
        }
        else
        {
            sColor = "[FF3601FF]{0}[-] / [E5E543FF]{1}[-]";
        }

        // Gold uses ToGameDisplay formatting, while the other cost labels format the values
        // directly.
        lbGold.text = string.Format(sColor, _hasGold.ToGameDisplay(), _needGold.ToGameDisplay());
    }
    void UpdateDisplay_Cost_HaveNeed_GradeStone(BigInt _hasStone, BigInt _needStone)
    {
        string sColor = null;
        if (_hasStone >= _needStone)
        {
            sColor = "[E5E543FF]{0} / {1}[-]";
        }
        else
        {
            sColor = "[FF3601FF]{0}[-] / [E5E543FF]{1}[-]";
        }

        lbGradeSton.text = string.Format(sColor, _hasStone, _needStone);
    }
    void UpdateDisplay_SkillPercent_Upgrade(int _heroId)
    {
        // Returns early unless both percent labels are assigned. Only the current percent is
        // written.
        if (lbSkillNextPercent == null || lbSkillCurrentPercent == null)
        {
            return;
        }

        int unitRating = DataManager.ins.GetUnitRating(_heroId);
        // Takes the skill order list for the hero's current rating, and [0] needs at least one
        // entry. The percent shown is for the first skill.
        InfoSkillSet[] _aOrder = DicHero.GetInfo(_heroId).dicInfoByRating[unitRating].skillOrders;
        
        float currentPercent = IxvedexHero.GetSkillPersent(EUnitSide.Player, _heroId, _aOrder[0]);

        // "0.##" keeps at most two decimals, so 12.345 shows as "12.35%" and 12.5 as "12.5%".
        lbSkillCurrentPercent.text = string.Format("[E5E543FF]{0:0.##}%[-]", currentPercent);
    }

    void UpdateDisplay_Cost_HaveNeed_Hero(int _hasHero, int _needHero)
    {
        string sColor = null;
        if (_hasHero >= _needHero)
        {
            sColor = "[E5E543FF]{0} / {1}[-]";
        }
        else
        {
            sColor = "[FF3601FF]{0}[-] / [E5E543FF]{1}[-]";
        }

        lbHeroCount.text = string.Format(sColor, _hasHero, _needHero);
    }

    void UpdateDisplay_Cost_HaveNeed_SkillPoint(BigInt _hasSkillPoint, BigInt _needSKillPoint)
    {
        string sColor = null;
        if (_hasSkillPoint >= _needSKillPoint)
        {
            sColor = "[E5E543FF]{0} / {1}[-]";
        }
        else
        {
            sColor = "[FF3601FF]{0}[-] / [E5E543FF]{1}[-]";
        }

        lbSkillPoint.text = string.Format(sColor, _hasSkillPoint, _needSKillPoint);
    }
}
