/*
 * Drives one piece of hero UI from a single integer, usually a hero id, passed to UpdateDisplay.
 * The value is stored in mCatchedValue, and updateType picks which routine reads it to set
 * lbTarget text, a sprite name, or the visibility of targetCan and targetNot. When autoUpdate is
 * on, the component subscribes to hero level and gold change events once it has a value and is
 * active. The OnEnable, OnDisable and OnDestroy hooks add and remove those subscriptions. Timer
 * and jewel-cost types instead run coroutines that refresh once per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AntHero : MonoBehaviour, IUpdateDisplay
{
    /// <summary>
    /// Selects both the routine UpdateDisplay runs and the event or coroutine that
    /// TryAutoUpdateValue sets up.
    /// </summary>
    public AntHeroUpdateType updateType;
    /// <summary>
    /// Only takes effect for Level, LevelUpCost, LevelUpCan and NextStarTime, and never while
    /// updateOnce is set.
    /// </summary>
    public bool autoUpdate;
    /// <summary>
    /// When set, only the first UpdateDisplay call after enabling renders, and no event
    /// subscriptions are made.
    /// </summary>
    public bool updateOnce;

    /// <summary>
    /// Counts UpdateDisplay calls since the last OnDisable, so updateOnce can tell the first call
    /// from later ones.
    /// </summary>
    int mUpdateCount = 0;
    /// <summary>
    /// Stays false until UpdateDisplay has stored a value, so OnEnable cannot subscribe before a
    /// hero id exists.
    /// </summary>
    bool mInitlized = false;
    /// <summary>
    /// The last value passed to UpdateDisplay; every render routine and event handler reads it.
    /// </summary>
    int mCatchedValue = 0;
    /// <summary>
    /// Guards against subscribing the same handler twice, and tells StopAutoUpdateValue whether
    /// there is anything to undo.
    /// </summary>
    bool mActiveAutoUpdate = false;

    /// <summary>
    /// When unassigned, AttachLabel falls back to a UILabel on this GameObject.
    /// </summary>
    public UILabel lbTarget;
    /// <summary>
    /// Shown or hidden as a status marker; LevelUpCan and StarUpCan also drive targetNot as its
    /// opposite.
    /// </summary>
    public GameObject targetCan;
    public GameObject targetNot;

    /// <summary>
    /// Only read by the FaceSmall type, which expects a UISprite on it for the rating icon.
    /// </summary>
    public GameObject goExtra1;
    public UISprite targetSprite;

    public void OnEnable()
    {
        // Resubscribes after a re-enable, but only if UpdateDisplay already ran at least once.
        TryAutoUpdateValue();
    }

    public void OnDisable()
    {
        // Resetting the count lets an updateOnce component render once more after it is
        // re-enabled.
        mUpdateCount = 0;
        StopAutoUpdateValue();        
    }

    private void OnDestroy()
    {
        StopAutoUpdateValue();
    }

    void TryAutoUpdateValue()
    {

        // All four conditions must hold. activeSelf checks only this object, not its parents.
        if( mInitlized && gameObject.activeSelf && autoUpdate && !updateOnce )
        {
            if( mActiveAutoUpdate == false )
            {
                mActiveAutoUpdate = true;

                // Level, LevelUpCost, LevelUpCan and NextStarTime are the only types that start
                // anything here. Other types change only when UpdateDisplay is called again.
                switch( updateType )
                {
                    case AntHeroUpdateType.Level:
                        {
                            // If the event hub does not exist yet, nothing is subscribed, but
                            // mActiveAutoUpdate is still set, so a later call will not retry.
                            if( GameEvent.ins != null )
                            {
                                GameEvent.ins.onChangedHeroLevel += OnChangedHeroLevel_Level;
                            }
                        }
                        break;

                    case AntHeroUpdateType.LevelUpCost:
                        {
                            if( GameEvent.ins != null )
                            {
                                GameEvent.ins.onChangedHeroLevel += OnChangedHeroLevel_LevelUpCost;
                            }
                        }
                        break;

                    case AntHeroUpdateType.LevelUpCan:
                        {
                            if( DataManager.ins != null )
                            {
                                DataManager.ins.onChangedGold += OnChangedGold_LevelUpCan;
                            }
                        }
                        break;

                    case AntHeroUpdateType.NextStarTime:
                        {
                                UpdateDisplay_NextStarTime();
                        }
                        break;
                }
            }
        }
    }

    

    void StopAutoUpdateValue()
    {
        // Only undoes work that TryAutoUpdateValue marked as started. Clearing the flag first lets
        // a later enable subscribe again.
        if( mActiveAutoUpdate )
        {
            mActiveAutoUpdate = false;

            // Each case removes exactly the handler that TryAutoUpdateValue added for the same
            // type.
            switch( updateType )
            {
                case AntHeroUpdateType.Level:
                    {
                        if( GameEvent.ins != null )
                        {
                            GameEvent.ins.onChangedHeroLevel -= OnChangedHeroLevel_Level;
                        }
                    }
                    break;

                case AntHeroUpdateType.LevelUpCost:
                    {
                        if( GameEvent.ins != null )
                        {
                            GameEvent.ins.onChangedHeroLevel -= OnChangedHeroLevel_LevelUpCost;
                        }
                    }
                    break;

                case AntHeroUpdateType.LevelUpCan:
                    {
                        if( DataManager.ins != null )
                        {
                            DataManager.ins.onChangedGold -= OnChangedGold_LevelUpCan;
                        }
                    }
                    break;

                case AntHeroUpdateType.NextStarTime:
                    {
                        // StopAllCoroutines ends every coroutine this component started, not just
                        // the one tied to this type.
                        StopAllCoroutines();
                    }
                    break;

                case AntHeroUpdateType.TrainingMarkLabel:
                    {
                        StopAllCoroutines();

                    }
                    break;

                case AntHeroUpdateType.ExpedtionMarkLabel:
                    {
                        StopAllCoroutines();

                    }
                    break;

                case AntHeroUpdateType.Expedition_Require_Jewel:
                    {
                        StopAllCoroutines();
                    }
                    break;
            }

            
        }
    }

    /// <summary>
    /// Stores the value and counts the call before the updateOnce check, so later calls still
    /// change mCatchedValue even when nothing is rendered.
    /// </summary>
    public void UpdateDisplay( int _n )
    {
        mInitlized = true;
        mUpdateCount++;
        mCatchedValue = _n;

        // Example: with updateOnce set, UpdateDisplay(5) renders hero 5. A following
        // UpdateDisplay(7) stores 7 but returns here, so the display still shows 5 until OnDisable
        // resets the count.
        if( updateOnce && mUpdateCount > 1 )
        {
            return;
        }

        // Runs first so that the first call can also start event subscriptions, because mInitlized
        // has only just become true.
        TryAutoUpdateValue();

        switch( updateType )
        {
            case AntHeroUpdateType.Level:
                {
                    UpdateDisplay_Level();
                }
                break;

            case AntHeroUpdateType.LevelUpCost:
                {
                    UpdateDisplay_LevelUpCost();
                }
                break;

            case AntHeroUpdateType.LevelUpCan:
                {
                    UpdateDisplay_LevelUpCan();
                }
                break;

            case AntHeroUpdateType.StarCount:
                {
                    UpdateDisplay_StartCount();
                }
                break;

            case AntHeroUpdateType.NextStarCount:
                {
                    UpdateDisplay_NextStarCount();
                }
                break;

            case AntHeroUpdateType.NextStarTime:
                {
                    UpdateDisplay_NextStarTime();
                }
                break;

            case AntHeroUpdateType.StarUpCan:
                {
                    UpdateDisplay_StartUpCan();
                }
                break;


            case AntHeroUpdateType.SkillLevel:
                {
                    UpdateDisplay_SkillLevel();
                }
                break;


            case AntHeroUpdateType.Name:
                {
                    UpdateDisplay_Name();
                }
                break;


            case AntHeroUpdateType.HeroIntroduce:
                {
                    UpdateDisplay_HeroIntroduce();
                }
                break;







            case AntHeroUpdateType.ACTIVE_CANNOT_INTO_DUNGEON:
                {
                    UpdateDisplay_ActiveCannotIntoDungeon();                    
                }
                break;



            case AntHeroUpdateType.Emblem:
                {
                    UpdateDisplay_Emblem();
                }
                break;


            case AntHeroUpdateType.FaceSmall:
                {
                    UpdateDisplay_FaceSmall();
                }
                break;



            case AntHeroUpdateType.ACTIVE_CANNOT_INTO_EXPEDITION:
                {
                    UpdateDisplay_ActiveCannotIntoExpedition();
                }
                break;






            case AntHeroUpdateType.TrainingMark:
                {
                    UpdateDisplay_IsTraining();
                }
                break;
                            
            case AntHeroUpdateType.ExpedtionMarkLabel:
                {
                    UpdateDisplay_ExpeditionEnd();
                }
                break;

            case AntHeroUpdateType.TrainingMarkLabel:
                {
                    UpdateDisplay_TrainingEnd();
                }
                break;

            case AntHeroUpdateType.Training_Require_Jewel:
                {
                    UpdateDisplay_RequireJewel();
                }
                break;

            case AntHeroUpdateType.ExpeditionMark:
                {
                    UpdateDisplay_IsExpedition();
                }
                break;

            case AntHeroUpdateType.Expedition_Require_Jewel:
                {
                    UpdateDisplay_RequireJewel_Expedition();
                }
                break;

            case AntHeroUpdateType.Expedition_Recommend:
                {
                    UpdateDisplay_Expedition_Recommend();
                }
                break;

            case AntHeroUpdateType.Expedition_Recommend_Label:
                {
                    UpdateDisplay_Expedition_Recommend_Label();
                }
                break;

            case AntHeroUpdateType.RankIcon:
                {
                    Update_RankIcon();
                }
                break;


            case AntHeroUpdateType.CurrentSkillPersent:
                {
                    Update_CurrentSkillPersent();
                }
                break;

            case AntHeroUpdateType.SkillPersent_NextUp:
                {
                    Update_SkillPersent_NextUp();
                }
                break;



        }
    }

    void UpdateDisplay_FaceSmall()
    {
        // A value of 0 is treated as "no hero", and the sprites keep their previous names.
        if( mCatchedValue == 0 )
        {
            return;
        }

        if( targetSprite == null )
        {
            return;
        }

        if( goExtra1 == null )
        {
            return;
        }

        // Sets both the face sprite and the rating sprite from the same hero id. Only the rating
        // sprite is resized to its native size.
        UISprite s_1 = goExtra1.GetComponent<UISprite>();
        targetSprite.spriteName = IxvedexSpriteName.GetHeroFaceSmall(mCatchedValue);
        s_1.spriteName = IxvedexSpriteName.GetHeroRatingSmall(mCatchedValue);
        s_1.MakePixelPerfect();
    }

    void UpdateDisplay_Emblem()
    {
        if( mCatchedValue == 0 )
        {
            return;
        }

        if( targetSprite == null )
        {
            return;
        }

        targetSprite.spriteName = 
            IxvedexEmblem.GetEmblemSpriteNameByHeroId(mCatchedValue);

        targetSprite.MakePixelPerfect();
    }

    void UpdateDisplay_ActiveCannotIntoDungeon()
    {
        // Outside the dungeon hero-selection mode, the marker is always hidden (see the else
        // branch).
        if( UiHeroPieces.ins.dogamType == DogamType.SelectHero_Dungeon )
        {
            int banPosition = DungeonManager.GetBanPositionForCurrentDungeon();
            int checkPosition = IxvedexHero.GetPosition(mCatchedValue);



            // The checks run in order and the last write wins. A banned position, an expedition or
            // training shows the marker, and not owning the hero hides it again. Example: an owned
            // hero at the banned position shows it; an unowned hero that is training ends hidden.
            if( banPosition == checkPosition )
            {
                PUtil.SetActive(targetCan, true);
            }
            else
            {
                PUtil.SetActive(targetCan, false);
            }
            
            bool isExxpedtion = ExpeditionManager.ins.isExpedition(mCatchedValue);
            if( isExxpedtion )
            {
                PUtil.SetActive(targetCan, true);
            }

            bool isTraining = DataManager.ins.isTraining(mCatchedValue);
            if( isTraining )
            {
                PUtil.SetActive(targetCan, true);
            }

            bool hasHero = DataManager.ins.HasHero(mCatchedValue);
            if( hasHero == false )
            {
                PUtil.SetActive(targetCan, false);
            }

        }
        else
        {
            PUtil.SetActive(targetCan, false);
        }
    }

    void UpdateDisplay_ActiveCannotIntoExpedition()
    {
        if( UiHeroPieces.ins.dogamType == DogamType.SelectHero_Expedition )
        {
            // isExpedition is reused as a general "blocked" flag. It is also set when the hero is
            // already a player unit or is training.
            bool isExpedition = ExpeditionManager.ins.isExpedition(mCatchedValue);

            Unit u = UnitManager.ins.GetPlayerHero(mCatchedValue);
            if( u != null )
            {
                isExpedition = true;
            }

            if( DataManager.ins.isTraining(mCatchedValue) )
            {
                isExpedition = true;
            }
            

            if( isExpedition )
            {
                PUtil.SetActive(targetCan, true);
            }
            else
            {
                PUtil.SetActive(targetCan, false);
            }

        }
        else
        {
            PUtil.SetActive(targetCan, false);
        }
    }


    void UpdateDisplay_Level()
    {
        AttachLabel();
        // Shows the level stored in DataManager, not the level carried by the event that triggered
        // the refresh.
        lbTarget.text = DataManager.ins.GetHeroLevel(mCatchedValue).ToString();
    }

    void UpdateDisplay_LevelUpCost()
    {
        AttachLabel();
        lbTarget.text = IxvedexHero.CalLevelUpgradeCost(mCatchedValue).ToGameDisplay();
    }

    void UpdateDisplay_LevelUpCan()
    {
        // targetCan and targetNot are always set to opposite states. The local SetActive skips
        // unassigned objects.
        if( IxvedexHero.CanLevelUp(mCatchedValue) )
        {
            SetActive(targetCan, true);
            SetActive(targetNot, false);
        }
        else
        {
            SetActive(targetCan, false);
            SetActive(targetNot, true);
        }
    }

    void UpdateDisplay_StartCount()
    {
        AttachLabel();
        lbTarget.text = DataManager.ins.GetHeroStar(mCatchedValue).ToString();
    }
    
    void UpdateDisplay_NextStarCount()
    {
        AttachLabel();
        // Shows the star count after one more upgrade. Example: a hero with 3 stars shows "4".
        lbTarget.text = (DataManager.ins.GetHeroStar(mCatchedValue) + 1).ToString();
    }

    void UpdateDisplay_NextStarTime()
    {
        // Unity cannot start a coroutine on an inactive GameObject, so nothing starts while any
        // parent is inactive.
        if( this.gameObject.activeInHierarchy )
        {
            StartCoroutine(Co_WaitReseTimer());
        }
    }

    IEnumerator Co_WaitReseTimer()
    {
        // Runs until StopAllCoroutines is called or the GameObject is deactivated, updating the
        // label once per second.
        while( true )
        {
            Update_WaitResetTimer();

            yield return new WaitForSeconds(1.0f);
        }
    }

    void Update_WaitResetTimer()
    {
        AttachLabel();

        DateTime trainingTime = DataManager.ins.GetTrainingTime( mCatchedValue );
        // The remaining training time. It is negative once the end time has passed.
        TimeSpan ts = trainingTime - PRealDate.Time;
        
        // Example: 90 seconds remaining passes Days 0, Hours 0, Minutes 1 and Seconds 30 to
        // message 20401's format.
        lbTarget.text = string.Format(DicMsg.ToMsg(20401), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);

        // At or past the end, the label is overwritten with zeros and the training button refresh
        // is requested again on every tick until the coroutine stops.
        if (ts.TotalSeconds <= 0.0)
        {
            lbTarget.text = string.Format("00:00:00");
            UiHeroDetail.ins.Update_Btn_Training();
        }
    }

    void UpdateDisplay_RequireJewel()
    {
        UpdateDisplay_Require_Jewel();
        
    }

    void UpdateDisplay_Require_Jewel()
    {
        if( this.gameObject.activeInHierarchy )
        {
            StartCoroutine(Co_Require_Jewel());
        }
    }

    void UpdateDisplay_Immediately_Require_Jewel()
    {
        AttachLabel();

        int count = 0;
        // Recomputed every second because the instant-finish jewel cost depends on the current
        // time. Example: a cost of 12 shows "x12".
        count = IxvedexCal.Training_Immediately_Require_Jewel(mCatchedValue);
        
        lbTarget.text = string.Format("x{0}", count );
    }

    IEnumerator Co_Require_Jewel()
    {
        while( true )
        {
            UpdateDisplay_Immediately_Require_Jewel();
            yield return new WaitForSeconds(1.0f);
        }
    }

    void UpdateDisplay_TrainingEnd()
    {
        if( this.gameObject.activeInHierarchy )
        {
            StartCoroutine(Co_WaitReseTimer_Training());
        }
    }

    IEnumerator Co_WaitReseTimer_Training()
    {
        while( true )
        {
            UpdateDisplay_IsTraining_Label();
            yield return new WaitForSeconds(1.0f);
        }
    }


    void UpdateDisplay_IsTraining()
    {
        bool isTraining = DataManager.ins.isTraining(mCatchedValue);

        if( isTraining )
        {
            targetCan.SetActive(true);
        }
        else
        {
            targetCan.SetActive(false);
        }
    }

    void UpdateDisplay_IsTraining_Label()
    {
        DateTime dt = DataManager.ins.GetTrainingTime(mCatchedValue);
        // Compare above 0 means the training end is still in the future. When the end is reached,
        // including an exact match, the else branch shows targetCan. targetCan must be assigned
        // here.
        if( DateTime.Compare( dt, PRealDate.Time  ) > 0 )
        {
            lbTarget.text = DicMsg.ToMsg(20423);
            targetCan.SetActive(false);
        }
        else
        {
            lbTarget.text = DicMsg.ToMsg(20424);
            targetCan.SetActive(true);
        }
    }


    void UpdateDisplay_IsExpedition()
    {
        bool isExpedition = ExpeditionManager.ins.isExpedition(mCatchedValue);

        if( isExpedition )
        {
            targetCan.SetActive(true);
        }
        else
        {
            targetCan.SetActive(false);
        }
    }



    void UpdateDisplay_StartUpCan()
    {
        if( IxvedexHero.CanUpgradeStar(mCatchedValue).isSuccess )
        {
            SetActive(targetCan, true);
            SetActive(targetNot, false);
        }
        else
        {
            SetActive(targetCan, false);
            SetActive(targetNot, true);
        }

    }


    void UpdateDisplay_ExpeditionEnd()
    {
        if( this.gameObject.activeInHierarchy )
        {
            StartCoroutine(Co_WaitReseTimer_Expedition());
        }
    }

    IEnumerator Co_WaitReseTimer_Expedition()
    {
        while( true )
        {
            UpdateDisplay_IsExpedition_Label();
            yield return new WaitForSeconds(1.0f);
        }
    }

    void UpdateDisplay_IsExpedition_Label()
    {
        DataManager.GetExpeditionInfo ei = ExpeditionManager.ins.GetExpedition_ToHero(mCatchedValue);

        

        // Same rule as the training label, using the expedition's end time: before the end,
        // targetCan is hidden, and from the end onward it is shown.
        if( DateTime.Compare( ei.end, PRealDate.Time) > 0 )
        {
            lbTarget.text = DicMsg.ToMsg(20420);
            targetCan.SetActive(false);
        }
        else
        {
            lbTarget.text = DicMsg.ToMsg(20421);
            targetCan.SetActive(true);
        }
    }

    void UpdateDisplay_RequireJewel_Expedition()
    {
        if( this.gameObject.activeInHierarchy )
        {
            StartCoroutine(Co_Require_Jewel_Expedition());
        }
    }

    IEnumerator Co_Require_Jewel_Expedition()
    {
        while( true )
        {
            UpdateDisplay_Immediately_Require_Jewel_Expedition();
            yield return new WaitForSeconds(1.0f);
        }
    }

    void UpdateDisplay_Immediately_Require_Jewel_Expedition()
    {
        AttachLabel();
        int count = 0;
        count = IxvedexCal.Expedition_Immediately_Require_Jewl(mCatchedValue);
        lbTarget.text = string.Format("x{0}", count);
    }

    void UpdateDisplay_Expedition_Recommend()
    {
        if( UiHeroPieces.ins.dogamType != DogamType.SelectHero_Expedition )
        {
            PUtil.SetActive(targetCan, false);
            return;
        }

        // Reads the expedition currently selected in UiExpeditionInfo. The hero counts as
        // recommended only if it is in that expedition's rewardHeroes and the player owns it.
        InfoExpedition ie = DicExpedition.GetInfo(UiExpeditionInfo.ins.index);

        for( int i = 0 ; i < ie.rewardHeroes.Count ; ++i )
        {
            // Returns on the first owned match. If there is no match, execution falls through to
            // hiding the marker.
            if( ie.rewardHeroes[i].heroId == mCatchedValue )
            {
                if( DataManager.ins.HasHero(mCatchedValue) )
                {
                    PUtil.SetActive(targetCan, true);
                    return;
                }
            }
        }

        PUtil.SetActive(targetCan, false);
    }

    void UpdateDisplay_Expedition_Recommend_Label()
    {
        AttachLabel();
        lbTarget.text = DicMsg.ToMsg(20431);
    }


    void Update_RankIcon()
    {
        if( targetSprite == null )
        {
            return;
        }

        int rank = DicHero.GetRank(mCatchedValue);
        targetSprite.spriteName = IxvedexSpriteName.GetRankIcon(rank);
        targetSprite.MakePixelPerfect();

    }

    void Update_CurrentSkillPersent()
    {

        if( lbTarget == null )
        {
            return;
        }


        int currentRating = DataManager.ins.GetUnitRating(mCatchedValue);
        // Looks up the skill set for the hero's current rating, and the percentage below uses only
        // the first skill order.
        InfoSkillSet[] infoSkillSets = 
            DicHero.GetInfo(mCatchedValue).dicInfoByRating[ currentRating ].skillOrders;


        float skillPersent = IxvedexHero.GetSkillPersent( EUnitSide.Player, mCatchedValue, infoSkillSets[0] );


        // The {0:0.##} format keeps at most two decimals and drops trailing zeros. Example: 7.456
        // becomes "7.46%" and 3 becomes "3%", wrapped in an NGUI color tag that [-] closes.
        lbTarget.text = string.Format("[E5E543FF]{0:0.##}%[-]", skillPersent);

    }

    void Update_SkillPersent_NextUp()
    {

        if( lbTarget == null )
        {
            return;
        }


        int heroId = mCatchedValue;
        float updatedSkillPersent = IxvedexHero.CalNextPlusSkillPersent_Round2(heroId);



        // Example: 0.25 becomes "+0.25%" inside its own color tag.
        lbTarget.text = string.Format("[00FF2CFF]+{0:0.##}%[-]", updatedSkillPersent);
    }



    void UpdateDisplay_SkillLevel()
    {
        AttachLabel();
        lbTarget.text = DataManager.ins.GetHeroSkillLevel(mCatchedValue).ToString();
    }

    void UpdateDisplay_Name()
    {
        AttachLabel();
        // The stored value itself is used as the message id for the name text.
        lbTarget.text = DicMsg.ToMsg(mCatchedValue);
    }

    /// <summary>
    /// Caches the last hero shown so the introduction text is only rewritten when the value
    /// changes. It starts at 0, so a value of 0 never writes text.
    /// </summary>
    int mLastUpdateValue = 0;
    void UpdateDisplay_HeroIntroduce()
    {
        AttachLabel();

        if( mLastUpdateValue != mCatchedValue )
        {
            mLastUpdateValue = mCatchedValue;
            lbTarget.text = DicHeroIntroduce.GetIntroduce(mCatchedValue);
        }
    }



    void OnChangedHeroLevel_Level( int _heroId, int _level )
    {
        // Level events fire for any hero, so only the hero this component shows triggers a
        // refresh.
        if( mCatchedValue == _heroId )
        {
            UpdateDisplay_Level();
        }
    }

    void OnChangedHeroLevel_LevelUpCost( int _heroId, int _level)
    {
        if( mCatchedValue == _heroId )
        {
            UpdateDisplay_LevelUpCost();
        }
    }

    void OnChangedGold_LevelUpCan()
    {
        // A gold change can affect level-up affordability for any hero, so it re-evaluates with no
        // id filter.
        UpdateDisplay_LevelUpCan();
    }






    /// <summary>
    /// Ignores unassigned targets and calls SetActive only when the state actually changes.
    /// </summary>
    void SetActive( GameObject _target, bool _a )
    {
        if( _target == null )
        {
            return;
        }

        if( _target.activeSelf != _a )
        {
            _target.SetActive( _a );            
        }
    }


    /// <summary>
    /// Only fills lbTarget when it is unassigned, and keeps the result for later calls.
    /// </summary>
    void AttachLabel()
    {
        if( lbTarget == null )
        {
            lbTarget = GetComponent<UILabel>();
        }
    }





}
