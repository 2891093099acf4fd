// The start: does the Unity player's part. It holds what each scene holds, one object a class
// ("Parent/Class": under a placeholder parent, as UiBtnRebirth sits in its scene, or under a path in an object listed before; "Class.field=Value": a field the scene sets, a list of objects by the paths of objects listed before, comma-separated; "Class+Other": two components on one object),
// and hands the lists to the stand-in player, which runs the frames and the commands read from standard input.
// UNITY_DATA, when set, is Application.persistentDataPath (where PlayerPrefs and saves go).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene lists and the entry point; nothing here creates objects itself, it only names
/// them for Player.
/// </summary>
public static class Program
{
    /// <summary>
    /// Splits a list on spaces and drops empty entries, so the blank at the end of each
    /// concatenated piece only separates names: "A B " + "C" gives A, B, C. Without that blank the
    /// last name of one piece and the first of the next would fuse into one name.
    /// </summary>
    static string[] L(string names) { return names.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); }

    /// <summary>
    /// Keys are the scene names; each call builds a new dictionary and new arrays, so a caller may
    /// change them without touching later calls. PUiRoot, UiAsk and UiLoading appear in all four
    /// lists, while UiVsName is only in the PvP list, so only that scene gives UiVsName.ins an
    /// object to point to; UiItemsGet is in Game and PvP.
    /// </summary>
    public static Dictionary<string, string[]> Scenes()
    {
        // Order counts: a path can only point to an object listed earlier, so
        // "UiHeroDetail/LeafSkillLevelUp" follows UiHeroDetail and UiBtn_MenuSort.NoticeLists
        // comes after UiBtnQuest, UiBtnRelic and UiBtnExpedition. BtnRebirth, BtnOption,
        // BtnShopJem, BtnPvpExit and the other Btn names are not listed before, so they are
        // placeholder parents. Repeated entries, such as the three Leaf_Expedition_Item paths, the
        // two UiPosition or the four TutorialTarget, are separate objects, told apart only by the
        // fields set on them.
        return new Dictionary<string, string[]>
        {
            { "Title", L("TitleScene PUiRoot UiLanroTorCI UiTitleBackground UiTouchToStart UiTitleInfo UiTermsOfUse UiLoginSelect UiSuperBlind UiAsk " +
                "UiNotice UiHello UiCautionLocalSave UiAskUserName UiLoading") },
            { "Game", L("GameScene GameManager PUiRoot PGameCam PUiCam SkillResourcesHolder ScreenManager UnitManager HeroPlayManager ScrollCamera " +
                "StageTimeManager AtkUpByStagePlayTime WorldPosition CommonParticle GameBackground GaeBal CharacterLine " +
                "UiLoading UiField UiFieldItem UiTopInfo UiHeroState UiWave UiSystemMessage UiGameSpeedRemain UiAtkUpByStageTime " +
                "UiAchievementCompleteNotice UiShopItemRemain UiGaeBal UiStoryBossPresent UiHotTimeEvent UiAuto_Levelup UiAuto_SingleBattle " +
                "UiAuto_SkipAds UiAuto_RndItem UiBtnExpedition+UiGameNotice.noticeType=ExpeditionBtn UiBtnShop UiBtnPiece UiLeaderFace UiItemsGet " +
                "UiOfflineReward UiLoginReward UiGameBlind UiGuideLose UiGuideStage UiGuideStart UiBossScenario UiRebirthScenario " +
                "UiRankingReward UiToastMessage UiEffectHeroGet UiHeroTalk SingleBattleBlind UiTouchFightSingleBattle UiAsk UiSuperBlind UiNetworkIcon " +
                "AchievementManager QuestManager LoginRewardManager RebirthManager RebirthScenarioManager RankingRewardManager " +
                "RankingPointUpdaterManager RankingManager LastStageGoldSystem LevelUpGoldCatchSystem ExpeditionManager TrainingManager " +
                "HotTimeEventManager StoryBossPresent PvpRewardChecker PvpTicketRefillBot FocusOffReward PopupManager UserBanManager NoticeGuide " +
                "IxvedexShop UiShop_Open_Panel.duration=3 ShopItem_BuffAtkUp10 ShopItem_SkillCooldown2 ShopItem_Auto_LevelUp ShopItem_Auto_SingleBattle ShopItem_Auto_SkipAds ShopItem_Auto_RndItem " +
                "UiOption UiLanguageSelect UiCreator UiHelp UiSleepMode UiDebug MessageManager UpgradeGoldCatched UserBanPanel UiGetResource " +
                "UiHeroPieces UiDogamFilter UiHeroDetail UiHeroDetail_Ask UiHeroDetail_Grade_Ask UiHeroDetail_GradeUp_Panel UiHeroDetail_Place UiHeroDetail/LeafSkillLevelUp " +
                "UiHeroDetail/BtnTrainingProcessing/AntHero.updateType=NextStarTime " +
                "UiEffectSkip UiHeroSelectedBox UiLevelUpPack UiHeroAutoSkillToggle UiLeaderBuffGuide UiTooltip UiTutorial " +
                "UiInnerTopInfo UiDungeon UiDungeonResult DungeonManager UiExpedition UiExpeditionInfo " +
                "UiExpedition/grid/Leaf_Expedition_Item UiExpedition/grid/Leaf_Expedition_Item UiExpedition/grid/Leaf_Expedition_Item UiQuest UiRelic UiRanking UiRebirthTry UiRebirthComplete " +
                "UiPvpBtn UiPvpReady UiPvpTicketRefill UiRankingPvpReward UIEventList " +
                "UiBtnAchieve UiBtnDungeon+UiBtn.action=Dungeon UiBtnQuest+UiGameNotice.noticeType=QuestBtn UiBtnRanking+UiBtn.action=Ranking UiBtnRelic+UiGameNotice.noticeType=RelicBtn " +
                "BtnRebirth/UiBtnRebirth+UiBtn.action=ReBirth UiBtn_MenuSort.NoticeLists=UiBtnQuest/noticeTarget,UiBtnRelic/noticeTarget,UiBtnExpedition/noticeTarget " +
                "UiBtnExpedition/UiBtn.action=Expedition UiBtnShop/UiBtn.action=Shop " +
                "UiBtnPiece/UiBtn.action=BringIn_UiHeroPieces UiBtnQuest/UiBtn.action=QuestShow UiBtnAchieve/UiBtn.action=ACHIEVEMENT UiBtnRelic/UiBtn.action=RELIC_SHOW " +
                "BtnOption/UiBtn.action=Option BtnAttendCheck/UiBtn.action=ATTEND_CHECK BtnShopJem/UiBtn.action=ShopJem BtnShopResource/UiBtn.action=ShopResource " +
                "UiOption/items/UiOption_Language UiOption/items/UiOption_Language/selectbox/KR/UiOption_Language_Item.E_Language_type=KR " +
                "UiOption/items/UiOption_Language/selectbox/EN/UiOption_Language_Item.E_Language_type=EN " +
                "UiGaeBal/LeafGaeBal.updateType=LEVEL UiGaeBal/btnUpgrade/LeafGaeBal.updateType=UPGRADE_GOLD " +
                "UiPosition UiPosition.uiPosition=HERO_PIECE " +
                "UiAchievementCompleteNotice/Leaf_Achievement.updateType=COMPLETE_TITLE UiEffectHeroGet/Leaf_HeroInfo_Name UiEffectHeroGet/Leaf_HeroInfo_Star " +
                "UiDungeonResult/grade/AntDungeon.updateType=TITLE_GRADE UiDungeonResult/reward/AntDungeon.updateType=DESC_REWARD_GET UiDungeonResult/x2/AntDungeon.updateType=REWARD_DOUBLE_JEM " +
                "TutorialTarget.pointName=BtnDogam TutorialTarget.pointName=dogam_tuto_hero TutorialTarget.pointName=gradeup-group TutorialTarget.pointName=skillup-group UiBtn.action=ChangeGameSpeed") },
            { "Dungeon", L("DungeonScene GameManager PUiRoot PGameCam SkillResourcesHolder UnitManager ScreenManager HeroPlayManager ScrollCamera " +
                "StageTimeManager CommonParticle WorldPosition GameBackground CharacterLine UiLoading UiField UiSystemMessage UiGameSpeedRemain " +
                "UiShopItemRemain UiDungeonTopInfo UiLeaderFace UiHeroState UiDungeonResult UiAsk UiLeaderBuffGuide MessageManager " +
                "AchievementManager ShopItem_BuffAtkUp10 ShopItem_SkillCooldown2 ShopItem_Auto_SkipAds LevelUpGoldCatchSystem UiBtn.action=Dungeon_Exit " +
                "UiDungeonResult/grade/AntDungeon.updateType=TITLE_GRADE UiDungeonResult/reward/AntDungeon.updateType=DESC_REWARD_GET UiDungeonResult/x2/AntDungeon.updateType=REWARD_DOUBLE_JEM") },
            { "PvP", L("PvPScene GameManager PUiRoot PGameCam SkillResourcesHolder UnitManager ScreenManager HeroPlayManager ScrollCamera " +
                "StageTimeManager CommonParticle WorldPosition GameBackground CharacterLine UiLoading UiField UiSystemMessage UiGameSpeedRemain " +
                "UiHeroState UiPvpIntro UiVsName UiDungeonTopInfo UiPvPResult UiItemsGet UiNetworkIcon UiAsk UiSuperBlind MessageManager AchievementManager " +
                "LevelUpGoldCatchSystem BtnPvpExit/UiBtn.action=Pvp_Exit") },
        };
    }

    /// <summary>
    /// args goes unused, so command-line arguments have no effect on the run.
    /// </summary>
    public static void Main(string[] args)
    {
        // Starts with the Title list, so that key has to stay in Scenes(); commands come from
        // standard input and Console.Out is handed over for the output.
        Player.Run(Scenes(), "Title", Console.In, Console.Out);
    }
}
