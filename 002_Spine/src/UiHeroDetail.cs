/*
 * Shows one hero's detail screen and drives its upgrade actions: level, star, grade and skill
 * upgrades, field placement, jewel-paid training and expedition completion. mHeroId is the shared
 * state every method reads: SetHero changes it, and UpdateDisplay redraws all child widgets and
 * the training, expedition, placement and skill-lock overlays from it. Each action confirms
 * through a dialog, calls the data layer and, on success, plays an effect coroutine. That
 * coroutine ends either when its animation length has passed or when the skip overlay fires, and
 * both lead to the matching _End method. A single instance is published in ins from Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class UiHeroDetail : MonoBehaviour
{
    public static UiHeroDetail ins { get; private set; }

    [NonSerialized]
    public UIPanel    uiPanel;

    public Transform   mBody;

    public AntSwipe   antSwipe;

    public AudioClip  clipUpgrade;

    private System.Action mOnDissMiss;

    /////////////////////////////////////////////////////////
    public int mHeroId;

    public Leaf_HeroInfo_ViewSpineModel leafModelView;

    public GameObject   blindSkillLock;
    /// <summary>
    /// Holds the outcome of the latest GradeUp call; GradeUp_Start replaces it and hands it to the
    /// result panel.
    /// </summary>
    PResult            mGradeUpResult = new PResult();
    public GameObject   mEffectStar;

    /// <summary>
    /// Handle of the auto-repeat level-up loop started by BtnPress, kept so BtnRelease and the next
    /// press can stop it.
    /// </summary>
    Coroutine CoAutoCoroutine;

    public Animator animUpgradeSkill;
    public Animator animUpgradeSkillDesc;

    [Header("스킬 이펙트")]
    public GameObject   mEffectSkillUp;

    [Header("진화 이펙트")]
    public GameObject   mEffectGradeUp;

    [Header("교체 관련")]
    public Leaf_Btn_Blind    btnPlace;
    public Transform    tutoPosition_BtnPlace;
    public Transform    tutoPosition_BtnStarUp;    

    [Header("훈련 관련")]
    public GameObject   BtnTrainingProcessing;
    public GameObject   BtnTrainingComplete;
    public GameObject   BtnTraining_Imme_Complete;
    public GameObject   BtnTraining_Cancel;

    public Leaf_Btn_Blind    btnTraining;

    public UiGetResource   guideMessage;

    public GameObject   BlindLvUp;
    public GameObject   BlindStartUp;
    public GameObject   BlindGradeUp;
    public GameObject   BlindSkillUp;
    public GameObject   BlindSkill_Desc;

    [Header("파견 관련")]
    public GameObject   BlindExpeditionOnField;
    public GameObject   BlindExpeditionLv;
    public GameObject   BlindExpeditionStar;
    public GameObject   BlindExpeditionGrade;
    public GameObject   BlindExpeditionSkill;
    public GameObject   BlindExpeditionSkill_Desc;

    /// <summary>
    /// Handle of the expedition countdown, kept so a redraw or a dismissal stops the old countdown
    /// before another starts.
    /// </summary>
    Coroutine           timer_coroutine;

    [Header("남은 시간")]
    public UILabel      remainTime;
    public UILabel      remainText;

    [Header("탭정보")]
    public int          tabIndex = 0;
    public GameObject   tabGrow;
    public GameObject   tabDesc;

    public UILabel      lbTabTitle2;

    [Header("-스킬 리셋")]
    public AntSkillPointReset antSkillPointReset;

    ////////////////////////////////////////
    void Awake()
    {
        // mBody is switched on and then the whole object is switched off, so the screen starts
        // hidden with its body ready for BringIn; the swipe and skill-reset subscriptions are made
        // here once.
        ins      = this;
        mBody.gameObject.SetActive( true );
        uiPanel = gameObject.GetComponent<UIPanel>();

        gameObject.SetActive( false );

        antSwipe.onLeft  += SwipeLeft;
        antSwipe.onRight += SwipeRight;

        antSkillPointReset.onSkillPointReset += OnSkillPointReset;
    }

    private void SwipeLeft()
    {
        // A swipe moves to the neighbouring hero that UiHeroPieces reports for the current id,
        // then redraws the detail and the tab.
        int   heroId = UiHeroPieces.ins.GetLeftHero( mHeroId );
        SetHero( heroId );
        UpdateDisplay();
        UpdateDisplay_Tab();
    }
    private void SwipeRight()
    {
        int   heroId = UiHeroPieces.ins.GetRightHero( mHeroId );
        SetHero( heroId );
        UpdateDisplay();
        UpdateDisplay_Tab();
    }


    void OnDestroy()
    {
        // Clears the static reference only if it still points here, so another instance's
        // registration is not wiped.
        if (ins == this) ins = null;
    }
    ///////////////////////////////////////// ui
    public void BringIn(System.Action _onDissMiss = null)
    {        
        // Only an opening from hidden stores the dismiss callback; calling again while visible
        // just refreshes and keeps the callback from the first opening.
        if (!this.gameObject.activeSelf == true)
        {
            this.mOnDissMiss = _onDissMiss;
            this.gameObject.SetActive( true );
            StartCoroutine( BringInRoutine() );
        }
        else
        {
            StartCoroutine( BringInRoutine() );
        }
    }

    public void DissMiss()
    {
        StartCoroutine( DissMissRoutine() );
    }

    public void BtnCancel()
    {
        UiInnerTopInfo.Ins.DissMiss(BtnCancel);
        DissMiss();
    }

    IEnumerator BringInRoutine()
    {        
        PUi.ins.PlayAudioUiOpen();
        // Puts up the shared top bar with the screen title and BtnCancel as its back action, then
        // draws the skill-reset panel once and the rest of the screen.
        UiInnerTopInfo.Ins.BringIn( DicMsg.ToMsg(20325), BtnCancel );


        UpdateDisplayOnce();
        UpdateDisplay();
        UpdateDisplay_Tab();

        yield return null;
    }

    IEnumerator DissMissRoutine()
    {

        // The expedition countdown is stopped before hiding, and the dismiss callback runs only
        // after the object is inactive.
        if(this.timer_coroutine != null)
        {
            StopCoroutine(this.timer_coroutine);
        }

        PUi.ins.PlayAudioUiClose();
        this.gameObject.SetActive( false );
        if(this.mOnDissMiss != null)
            mOnDissMiss();
        yield return null;
    }
    //////////////////////////////////////////////////////////
    public void SetHero(int _heroID)
    {
        // Changes only the id and the skill-reset panel's hero; callers must follow with
        // UpdateDisplay to redraw.
        this.mHeroId      = _heroID;
        antSkillPointReset.SetHero(_heroID);

    }

    /// <summary>
    /// Refreshes only the skill-reset panel; opening calls it, swipes do not.
    /// </summary>
    public void UpdateDisplayOnce()
    {
        antSkillPointReset.UpdateDisplay();
    }

    /// <summary>
    /// Full redraw for mHeroId: messages, training and expedition overlays, every Leaf_HeroInfo
    /// (inactive ones too, through the true flag), hero widgets, the spine model with its rating,
    /// then placement and skill lock. Update_SkillAble runs last so its lock can override skill
    /// overlays that the training and expedition steps may just have switched on.
    /// </summary>
    public void UpdateDisplay()
    {
        Leaf_Message.UpdateAll( transform );

        InfoHero info = DicHero.dicData[ mHeroId ];
        Update_Btn_Training();
        Update_Btn_Expedition();

        Leaf_HeroInfo[] infos = transform.GetComponentsInChildren< Leaf_HeroInfo >(true);
        foreach ( var i in infos)
        {
            i.UpdateDisplay(this.mHeroId);
        }
        LeafHero.UpdateAll( transform, mHeroId);
        leafModelView.UpdateDisplay( mHeroId, IxvedexHero.GetRating( mHeroId ) );
        PUi.UpdateDisplay( transform, mHeroId);
        Update_Btn_Place();
        Update_SkillAble();
    }

    void Update_SkillAble()
    {
        // A base skill point of 0 shows the lock cover and switches off the four skill overlays so
        // they do not stack over it.
        int point = DicHero.GetBaseSkillPoint( mHeroId );
        if (point == 0)
        {
            blindSkillLock.SetActive(true);
            if ( BlindSkillUp.activeInHierarchy == true )
            {
                BlindSkillUp.SetActive(false);
            }

            if ( BlindSkill_Desc.activeInHierarchy == true)
            {
                BlindSkill_Desc.SetActive(false);
            }

            if ( BlindExpeditionSkill.activeInHierarchy == true)
            {
                 BlindExpeditionSkill.SetActive(false);
            }

            if ( BlindExpeditionSkill_Desc.activeInHierarchy == true)
            {
                BlindExpeditionSkill_Desc.SetActive(false);
            }
        }
        else
        {
            blindSkillLock.SetActive(false);
        }
    }

    void OnDisable()
    {
    }

    //////////////////////////////////////////////
    //StarUp
    public void BtnUpgradeStar()
    {
        // Returns silently while the star-up lock is active; otherwise the ask dialog hands the
        // player's choice to OnResult_Ask_HeroStarUp.
        if ( GameLock.ins.lock_uiHeroStarUp.isLock )
            return;

        UiHeroDetail_Ask.ins.BringIn(mHeroId, UpdateTarget.HeroStarUp, OnResult_Ask_HeroStarUp);
    }

    public void BtnUpgradeStarByTurorial()
    {
        // The tutorial path skips the ask dialog and upgrades directly.
        IxvedexHero.UpgradeStar( mHeroId, UpgradeStar_OnFinish );
    }


    void OnResult_Ask_HeroStarUp(PResult _result)
    {
        if (_result.isSuccess == true)
        {            
            IxvedexHero.UpgradeStar( mHeroId, UpgradeStar_OnFinish );
        }
    }

    void UpgradeStar_OnFinish(PResult _result)
    {
        // Success plays the star effect; failure shows the result's message in a one-button
        // dialog.
        if (_result.isSuccess == true)
        {
            In_Effect_StarUp_Start();

        }
        else
        {
            UiAsk.ins.SetInfo_Yes( _result.GetMessage() );
            UiAsk.ins.BringIn( null );
        }
    }

    void In_Effect_StarUp_Start()
    {
        // The skip overlay and the timed coroutine both lead to In_Effect_StartUp_End, so the
        // effect ends on whichever comes first.
        UiEffectSkip.ins.In_BringIn( In_Effect_StartUp_End );
        StartCoroutine (Routine_EffectStarUp() );
    }

    void In_Effect_StartUp_End()
    {
        UiEffectSkip.ins.In_DissMiss();
        // StopAllCoroutines ends the effect routine when skipped, but also every other coroutine
        // on this component, such as the auto level-up loop and the expedition countdown; the
        // UpdateDisplay below restarts the countdown when the hero is on expedition.
        this.StopAllCoroutines();
        mEffectStar.SetActive( false );
        UpdateDisplay();

        PUtil.Leaf_PlayAnimation( transform, "star_up");
        UiHeroState.ins.UpdateDisplay();
    }

    IEnumerator Routine_EffectStarUp()
    {
        mEffectStar.SetActive( true );

        Animator    _anim       = mEffectStar.GetComponent<Animator>();
        // Waits the length of the star_up clip in real time, so Time.timeScale does not stretch or
        // freeze the effect.
        float       _playTime   = PUtil.GetAnimationLength( _anim, "star_up");
        

        yield return new WaitForSecondsRealtime( _playTime );

        mEffectStar.SetActive( false );

        In_Effect_StartUp_End();
    }

    //Level
    public void BtnPress()
    {
        // Pressing restarts the repeat loop so two loops never run at once; BtnRelease stops it.
        if(this.CoAutoCoroutine != null) StopCoroutine(this.CoAutoCoroutine);

        CoAutoCoroutine = StartCoroutine(this.CoAutoClick());
    }

    public void BtnRelease()
    {
        if(this.CoAutoCoroutine != null) StopCoroutine(this.CoAutoCoroutine);
    }

    IEnumerator CoAutoClick()
    {
        // The first level-up happens at once, then one every 0.2 s of real time, so a one-second
        // hold makes about six attempts.
        while(true)
        {
            this.BtnLevelUp();
            yield return new WaitForSecondsRealtime( 0.2f );
        }
    }

    public void BtnLevelUp()
    {
        // The upgrade sound plays only when LevelUpgrade reports success; the screen is redrawn
        // either way.
        if(IxvedexHero.LevelUpgrade( mHeroId ))
        {
            PSoundManager.ins.PlayEffect_Mix( clipUpgrade );
        }

        UpdateDisplay();
    }

    /////////////////////////////////////// skill
    ///////////////////////////////////////
    public void BtnUpgradeSkill()
    {
    }
    
    public void UpdateDisplay_ForSKillLevel()
    {
        UpdateDisplay();
        PUtil.Leaf_PlayAnimation( transform , "skill_up");
        // IsDescTab is true for tabIndex 0, the state in which UpdateDisplay_Tab shows tabGrow;
        // that case triggers animUpgradeSkill, the other case animUpgradeSkillDesc.
        if ( IsDescTab() == true )
        {
            animUpgradeSkill.SetTrigger("skill_up");
        }
        else
        {
            animUpgradeSkillDesc.SetTrigger("skill_up");
        }
    }

    


    void OnResult_Ask_SkillUp(PResult _result)
    {
        if (_result.isSuccess == true)
        {
            IxvedexHero.UpgradeSkill(mHeroId, UpgradeSkill_OnFinish);
        }
    }

    void UpgradeSkill_OnFinish(PResult _result)
    {
        if (_result.isSuccess == true)
        {
            In_Effect_SkillUp_Start();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_result.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }

    void In_Effect_SkillUp_Start()
    {
        UiEffectSkip.ins.In_BringIn( In_Effect_SkillUp_End );
        StartCoroutine (Routine_Effect_SkillUp() );
    }

    void In_Effect_SkillUp_End()
    {
        UiEffectSkip.ins.In_DissMiss();
        this.StopAllCoroutines();
        mEffectSkillUp.SetActive( false );
        // Besides the shared end steps, the skill effect also dismisses the UiSuperBlind entry
        // registered for this object.
        UiSuperBlind.ins.DissMiss( gameObject );
        UpdateDisplay();

        PUtil.Leaf_PlayAnimation( transform, "skill_up");
    }

    IEnumerator Routine_Effect_SkillUp()
    {
        mEffectSkillUp.SetActive( true );

        Animator    _anim       = mEffectSkillUp.GetComponent<Animator>();
        float       _playTime   = PUtil.GetAnimationLength( _anim, "effect_skill_up");


        yield return new WaitForSecondsRealtime( _playTime );

        mEffectSkillUp.SetActive( false );

        In_Effect_SkillUp_End();
    }

    //Rating
    
    public void BtnGradeUp()
    {        
        if ( GameLock.ins.lock_uiGradeUp.isLock )
            return;

        UiHeroDetail_Grade_Ask.ins.BringIn( mHeroId, UpdateTarget.HeroRatingUp, On_GradeUp_Processing);
    }

    void On_GradeUp_Processing(PResult _result)
    {
        // Any result but SUCCESS from the grade dialog ends the flow here.
        PResultCode result = _result.resultCode;        
        if ( result != PResultCode.SUCCESS )
        {
            return;
        }

        // Guests grade up at once; Google Play logins first ask the server for ban info and
        // continue in GradeUp_Processing_CheckNetwork. Any other login mode stops here with no
        // further step.
        if ( LoginHelper.isGuest == true )
        {
            GradeUp_Start();
        }
        else if ( LoginHelper.Mode == LoginMode.GOOGLE_PLAY )
        {
            UiNetworkIcon.ins.BringIn( DicMsg.ToMsg(20322) );
            NetManager2.Get().Request_BanInfo( DataManager.gameId, GradeUp_Processing_CheckNetwork);
        }

    }

    void GradeUp_Start()
    {
        // The rating before the upgrade is captured so the result panel can compare old and new;
        // the save runs right after GradeUp, before the panel opens.
        int before = IxvedexHero.GetRating( mHeroId );
        this.mGradeUpResult = IxvedexHero.GradeUp( mHeroId );
        SaveManager.ins.Save();

        UiHeroDetail_GradeUp_Panel.ins.BringIn( OnResult_Ask_RatingUp, mGradeUpResult, mHeroId, before );
    }

    private void GradeUp_Processing_CheckNetwork(PResult _result)
    {
        // The network icon is hidden on every reply. A successful reply either routes a banned
        // user to TryUserBan or continues the grade-up; a failed reply is shown with its message
        // inserted into the connection-failure text.
        UiNetworkIcon.ins.DissMiss();
        if (_result.isSuccess == true )
        {
            if (IxvedexETC.IsBanUser())
            {
                IxvedexETC.TryUserBan();
            }
            else
            {
                GradeUp_Start();                
            }
        }
        else
        {
            UiAsk.ins.SetInfo_Yes( string.Format( DicMsg.ToMsg(Msg.NETWORK_CONNECTION_FAIL) , _result.GetMessage() ));   
            UiAsk.ins.BringIn(null);
        }

    }
    void OnResult_Ask_RatingUp(PResult _result)
    {
        if (_result.isSuccess == true)
        {
            In_Effect_GradeUp_Start();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes( _result.GetMessage() );
            UiAsk.ins.BringIn( null );
        }
    }

    void In_Effect_GradeUp_Start()
    {        
        UiEffectSkip.ins.In_BringIn( In_Effect_GradeUp_End );
        // Any running grade_up leaf animation is stopped while the effect plays;
        // In_Effect_GradeUp_End starts it again after redrawing.
        PUtil.Leaf_PlayAnimation_Stop( transform, "grade_up");
        StartCoroutine (Routine_Effect_GradeUp() );
    }

    void In_Effect_GradeUp_End()
    {
        this.StopAllCoroutines();

        UiEffectSkip.ins.In_DissMiss();

        mEffectGradeUp.SetActive( false );
        UpdateDisplay();
        UiHeroState.ins.UpdateDisplay_FaceGrade();
        PUtil.Leaf_PlayAnimation( transform, "grade_up");
    }

    IEnumerator Routine_Effect_GradeUp()
    {
        mEffectGradeUp.SetActive( true );

        Animator    _anim       = mEffectGradeUp.GetComponent<Animator>();
        float       _playTime   = PUtil.GetAnimationLength( _anim, "effect_grade_up");


        yield return new WaitForSecondsRealtime( _playTime );

        mEffectGradeUp.SetActive( false );

        In_Effect_GradeUp_End();
    }

    public void BtnPlace()
    {
        UiHeroDetail_Place.ins.SetHero(this.mHeroId);
        // The placement dialog gets the hero first and redraws this screen when it closes.
        UiHeroDetail_Place.ins.BringIn( () => {

            UpdateDisplay();
        });
    }

    void Update_Btn_Place()
    {   
        // Placement is blinded while the hero is already on the field or in training.
        if ( UnitManager.ins.GetPlayerHero( mHeroId ) != null || DataManager.ins.isTraining( mHeroId ) == true )
        {
            btnPlace.Blind(true);
        }
        else
        {
            btnPlace.Blind(false);
        }
    }

    public void BtnTraining()
    {
        // trainingTime is used as minutes: min holds whole hours, split into days and hours, and
        // the leftover minutes come from trainingTime % 60. Example: 1500 gives min 25, so 1 day,
        // 1 hour, 0 minutes; seconds are always 0. The jewel price is derived from this time.
        int trainingTime    = IxvedexCal.Training_Into_Time_Calculation(mHeroId);
        int require_jewel   = IxvedexCal.Training_Into_Jewel_Calculation(trainingTime);
        SInt nextStar = (SInt)DataManager.ins.GetHeroStar(mHeroId);

        int min  = trainingTime/60;
        TimeSpan time = new TimeSpan(min/24, min%24, trainingTime%60, 0);


        string message = string.Format( DicMsg.ToMsg(20398), require_jewel, DicMsg.ToMsg(20448) );
        message += string.Format("\n" + DicMsg.ToMsg(20400), time.Days, time.Hours, time.Minutes, time.Seconds);

        // The dialog previews the star going from its current value to one higher.
        UiAsk.ins.SetInfo_UpgradeStar( message, nextStar, nextStar + 1);
        UiAsk.ins.BringIn((result) => {

            if(result == eAskResult.Yes)
            {
                // Jewels are checked when the player confirms, and training is set before the
                // jewels are taken; a shortfall shows message 20171 instead.
                if (DataManager.ins.jewel >= require_jewel )
                {
                    DataManager.ins.SetTraining( mHeroId, trainingTime);
                    DataManager.ins.MinusJewel( require_jewel );
                    this.UpdateDisplay();
                }
                else
                {
                    UiAsk.ins.SetInfo_Yes( DicMsg.ToMsg(20171) );
                    UiAsk.ins.BringIn((result2) =>{});                    
                }
            }
        });
    }

    public void Update_Btn_Training()
    {        
        // 버튼 건네기.
        bool isTraining = DataManager.ins.isTraining( mHeroId );
        if ( isTraining  == true )
        {
            DateTime localTime = DataManager.ins.GetTrainingTime(mHeroId);
            // Remaining time is end minus now in ticks, turned into seconds. At zero or below only
            // the Complete button shows; otherwise the in-progress, instant-finish and cancel
            // buttons show. This is checked only when the screen redraws.
            double distance = localTime.Ticks - PRealDate.Time.Ticks;
            
            if(distance / TimeSpan.TicksPerSecond <= 0)
            {
                this.BtnTrainingProcessing.SetActive(false);
                this.BtnTraining_Imme_Complete.SetActive(false);
                this.BtnTraining_Cancel.SetActive(false);
                this.BtnTrainingComplete.SetActive(true);
            }
            else
            {
                this.BtnTrainingProcessing.SetActive(true);
                this.BtnTraining_Imme_Complete.SetActive(true);
                this.BtnTraining_Cancel.SetActive(true);
                this.BtnTrainingComplete.SetActive(false);
            }


            // While training, the place and training buttons are hidden and overlays cover level,
            // star and skill; the grade overlay appears only below rating 4.
            btnPlace.gameObject.SetActive(false);
            btnTraining.gameObject.SetActive(false);

            BlindLvUp.SetActive    ( true );
            BlindStartUp.SetActive ( true );            
            if ( IxvedexHero.GetRating( mHeroId ) < 4 )
            {
                BlindGradeUp.SetActive ( true );
            }
            else
            {
                BlindGradeUp.SetActive ( false );
            }

            BlindSkillUp.SetActive ( true );
            BlindSkill_Desc.SetActive ( true );
        }
        else
        {
            btnPlace.gameObject.SetActive(true);


            BtnTrainingProcessing.SetActive(false);
            BtnTraining_Cancel.SetActive(false);            
            BtnTraining_Imme_Complete.SetActive(false);        
            BtnTrainingComplete.SetActive(false);

            btnTraining.gameObject.SetActive(true);                    

            BlindLvUp.SetActive    ( false );
            BlindStartUp.SetActive ( false );
            BlindGradeUp.SetActive ( false );
            BlindSkillUp.SetActive ( false);
            BlindSkill_Desc.SetActive(false);
            // Out of training, the training button is blinded while the hero is on the field.
            if ( UnitManager.ins.GetPlayerHero( mHeroId ) != null )
            {
                btnTraining.Blind(true);
            }
            else
            {
                btnTraining.Blind(false);
            }
        }   
    }

    public void BtnTraining_ImmediatelyExit()
    {
        int require_jewel = 0;

        // The instant-finish price comes from its own calculation, separate from the entry price.
        require_jewel = IxvedexCal.Training_Immediately_Require_Jewel(mHeroId);

        SInt nextStar = (SInt)DataManager.ins.GetHeroStar(mHeroId);
        UiAsk.ins.SetInfo_UpgradeStar( string.Format( DicMsg.ToMsg(20398), require_jewel, DicMsg.ToMsg(20513) ), nextStar, nextStar + 1);
        UiAsk.ins.BringIn((result) => {

            if(result == eAskResult.Yes)
            {
                if ( DataManager.ins.jewel >= require_jewel )
                {
                    // On confirmation with enough jewels the star effect starts, the star rises by
                    // one, abilities are recalculated and the event carries the new star; then
                    // jewels are taken and training ends. The effect's end step redraws again.
                    In_Effect_StarUp_Start();
                    DataManager.ins.PlusHeroStar( mHeroId, 1);
                    UnitManager.ins.ReCalculateAbility( mHeroId );
                    GameEvent.ins.EventChangedHeroStarUp(mHeroId, DataManager.ins.GetHeroStar(mHeroId));
                    DataManager.ins.MinusJewel( require_jewel );
                    DataManager.ins.EndTraining( mHeroId );
                    this.UpdateDisplay();
                }
                else
                {
                    UiAsk.ins.SetInfo_Yes( DicMsg.ToMsg(20171) );
                    UiAsk.ins.BringIn((result2) =>{});                    
                }
            }
        });
    }
    
    public void BtnTraining_OnCancel()
    {
        // The refund repeats the two calculations BtnTraining used to price training, from the
        // hero's current values; min here holds that time value, not hours.
        int min  = IxvedexCal.Training_Into_Time_Calculation(mHeroId);
        int require_jewel = IxvedexCal.Training_Into_Jewel_Calculation(min);
        UiAsk.ins.SetInfo_YesNo( string.Format( DicMsg.ToMsg(20399) + DicMsg.ToMsg(20512), require_jewel ) );
        UiAsk.ins.BringIn( (_result) =>
        {
            switch ( _result )
            {
                case eAskResult.Yes:
                {
                    DataManager.ins.EndTraining( mHeroId );
                    // Yes ends training and returns the jewels; No and Cancel change nothing.
                    DataManager.ins.PlusJewel( require_jewel );
                    this.UpdateDisplay();
                }
                    break;
                case eAskResult.No:
                case eAskResult.Cancel:
                    break;
            }
        });                                            
    }

    public void BtnTraining_Complete()
    {
        // Free completion of a finished training: the same steps as the instant finish, without
        // the jewel check or charge.
        In_Effect_StarUp_Start();
        DataManager.ins.PlusHeroStar( mHeroId, 1);
        UnitManager.ins.ReCalculateAbility( mHeroId );
        GameEvent.ins.EventChangedHeroStarUp(mHeroId, DataManager.ins.GetHeroStar(mHeroId));
        DataManager.ins.EndTraining( mHeroId );
        this.UpdateDisplay();
    }

    public void Update_Btn_Expedition()
    {        
        // 버튼 건네기.
        bool isExpediton = ExpeditionManager.ins.isExpedition( mHeroId );
        if ( isExpediton  == true )
        {
            BlindExpeditionOnField.SetActive(true);
            BlindExpeditionLv.SetActive(true);            
            BlindExpeditionStar.SetActive(true);

            // As with training, the grade overlay is used only below rating 4.
            if ( IxvedexHero.GetRating( mHeroId ) < 4 )
            {
                BlindExpeditionGrade.SetActive(true);
            }
            else
            {
                BlindExpeditionGrade.SetActive(false);
            }
            BlindExpeditionSkill.SetActive(true);
            BlindExpeditionSkill_Desc.SetActive(true);

            DataManager.GetExpeditionInfo   info = ExpeditionManager.ins.GetExpedition_ToHero( this.mHeroId );
            // Any earlier countdown is stopped first so only one runs; it counts toward the
            // expedition's end time.
            if (this.timer_coroutine != null) StopCoroutine(this.timer_coroutine);
            this.timer_coroutine = StartCoroutine ( Co_Timer ( info.end ) );
        }
        else
        {                        
            BlindExpeditionLv.SetActive(false);
            BlindExpeditionOnField.SetActive(false);
            BlindExpeditionStar.SetActive(false);
            BlindExpeditionGrade.SetActive(false);
            BlindExpeditionSkill.SetActive(false);
            BlindExpeditionSkill_Desc.SetActive(false);
        }
    }

    IEnumerator Co_Timer( DateTime _endTime)
    {
        while(true)
        {
            // Each pass draws the running layout, then, once the span is zero or negative,
            // switches to the finished layout and ends. Example: 1 h 5 m 3 s left shows 01:05:03.
            // WaitForSeconds here uses scaled time, unlike the effect waits.
            TimeSpan   _span = _endTime - PRealDate.Time; 

            remainText.transform.localPosition  = new Vector3( 0f, 15.0f, 0f);
            remainTime.gameObject.SetActive(true);
            remainText.text                     = DicMsg.ToMsg(20420);
            remainText.fontSize                 = 42;
            remainTime.text                     = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds );
            
            if( _span.TotalSeconds <= 0.0 )
            {
                remainText.transform.localPosition  = new Vector3( 0f, -10.0f, 0f);
                remainTime.gameObject.SetActive(false);
                remainText.text                     = DicMsg.ToMsg(20421);                
                remainText.fontSize                 = 48;
                remainTime.text                     = string.Format("00:00:00");                
                yield break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void OnExpeditionEnd()
    {
        DataManager.GetExpeditionInfo       _info = ExpeditionManager.ins.GetExpedition_ToHero( this.mHeroId );
        TimeSpan   _span = _info.end - PRealDate.Time; 
        int require_jewel = 0;
        require_jewel = IxvedexCal.Expedition_Immediately_Require_Jewl(_info.index);
        // With time left the player may pay jewels to finish now; completion is requested before
        // the jewels are taken, with Update_Btn_Expedition passed in to redraw the overlays.
        if( _span.TotalSeconds > 0.0 )
        {
            UiAsk.ins.SetInfo_YesNo( string.Format( DicMsg.ToMsg(20398), require_jewel, DicMsg.ToMsg(20514) ));
            UiAsk.ins.BringIn((result) => {

                switch ( result)
                {
                    case eAskResult.Yes:
                        if ( DataManager.ins.jewel >= require_jewel )
                        {
                            ExpeditionManager.ins.Expedition_Complete_FromDagam( _info.index, Update_Btn_Expedition );
                            DataManager.ins.MinusJewel( require_jewel );
                        }
                        else
                        {
                            UiAsk.ins.SetInfo_Yes     ( DicMsg.ToMsg(20171) );
                            UiAsk.ins.BringIn((result2) =>{});
                        }
                        break;
                    case eAskResult.No:
                    case eAskResult.Cancel:
                        break;
                }    
            });   
        }
        else
        {
            string str = string.Empty;
            // Each entry in names is parsed as a message id and joined with commas, none after the
            // last: three entries give 'A, B, C'. A non-numeric entry makes int.Parse throw.
            for( int i = 0 ; i < DicExpedition.GetInfo( _info.index).names.Length ; ++i )
            {
                str += DicMsg.ToMsg( int.Parse( DicExpedition.GetInfo( _info.index).names[i]) );
                if ( i < DicExpedition.GetInfo( _info.index).names.Length - 1 )
                {
                    str += ", ";
                } 
            }

            UiAsk.ins.SetInfo_YesNo( string.Format(DicMsg.ToMsg(20515), str ) );
            UiAsk.ins.BringIn((result) => 
            {
                switch ( result )
                {
                    case eAskResult.Yes:
                        {
                            ExpeditionManager.ins.Expedition_Complete_FromDagam( _info.index, Update_Btn_Expedition );                            
                        }
                        break;
                    case eAskResult.No:
                    case eAskResult.Cancel:
                    break;
                }                                
            });
        }
    }

    public void BtnToggleTab()
    {
        // Any value other than 1 becomes 1, so after the first toggle the index only alternates
        // between 0 and 1.
        if ( this.tabIndex == 1)
        {
            this.tabIndex = 0;
        }
        else if ( this.tabIndex != 1 )
        {
            
            this.tabIndex = 1;
        }

        UpdateDisplay_Tab();
    }

    bool IsDescTab()
    {
        if ( this.tabIndex == 0)
        {
            return true;
        }
        return false;
    }
    void UpdateDisplay_Tab()
    {
        if (this.tabIndex == 0)
        {        
            // Tab 0 shows tabGrow with title 20328, any other value shows tabDesc with 20327; a
            // full redraw follows.
            lbTabTitle2.text = DicMsg.ToMsg(20328);
            PUtil.SetActive(tabGrow, true);
            PUtil.SetActive(tabDesc, false);
        }
        else
        {
            lbTabTitle2.text = DicMsg.ToMsg(20327);
            PUtil.SetActive(tabGrow, false);
            PUtil.SetActive(tabDesc, true);
        }

        this.UpdateDisplay();
    }

    void OnSkillPointReset()
    {     
        // A skill point reset refreshes only the PUi widgets under this screen, not the full
        // UpdateDisplay.
        PUi.UpdateDisplay(transform, mHeroId);   
    }
}
