/*
 * Init_Msg picks the message file from the language saved by LocalLanguage. Its overload first
 * saves the given language, so the choice persists across launches. Init then loads the other
 * tables in a fixed order: the Ready calls get a path under txt/, and the MakeDictinary calls get
 * none.
 */
using UnityEngine;

/// <summary>
/// Boot-time loading: the message table of the chosen language and every data table.
/// </summary>
public static class GameBase
{
	/// <summary>
	/// Values start at 1, so default(GameRank) is 0 and matches no named rank.
	/// </summary>
	public enum GameRank { S = 1, A = 2, B = 3, C = 4 }

	public static E_LANGUAGE_TYPE e_LANGUAGE_TYPE = E_LANGUAGE_TYPE.KR;

	// Korean unless English is chosen.
	public static void Init_Msg() {
		// Every language other than English, not only Korean, falls back to KR and the Korean
		// file.
		e_LANGUAGE_TYPE = LocalLanguage.currentLanguage == SystemLanguage.English ? E_LANGUAGE_TYPE.EN : E_LANGUAGE_TYPE.KR;
		DicMsg.Ready(e_LANGUAGE_TYPE == E_LANGUAGE_TYPE.EN ? "txt/msg_en" : "txt/msg_kr");
	}

	public static void Init_Msg(E_LANGUAGE_TYPE _type) {
		// Only EN is stored as English; any other value is stored as Korean.
		LocalLanguage.currentLanguage = _type == E_LANGUAGE_TYPE.EN ? SystemLanguage.English : SystemLanguage.Korean;
		Init_Msg();
	}

	public static void Init() {
		DicExpedition.Ready("txt/expedition");
		DicHelp.Ready("txt/help");
		DicHero.Ready("txt/hero");
		DicHeroIntroduce.Ready("txt/hero_introduce");
		DicHottime.Ready("txt/hottime");
		DicLeader.Ready("txt/leader");
		DicLoginReward.Ready("txt/login_reward");
		DicProduct.Ready("txt/product");
		DicQuest.Ready("txt/quest");
		DicRebirthScenario.Ready("txt/rebirth_scenario");
		DicShopAbilityUp.Ready("txt/shop_abilityup");
		DicShopJem.Ready("txt/shop_jem");
		DicShopPack.Ready("txt/shop_pack");
		DicSingleBattleEvent.Ready("txt/single_battle_event");
		DicSingleBattleTalk.Ready("txt/single_battle_talk");
		DicSkill.Ready("txt/skill");
		DicSkillOrder.Ready("txt/skill_order");
		DicStage.Ready("txt/stage");
		DicTip.Ready("txt/tip");
		DicBoss.Ready("txt/boss");
		DicDungeon.Ready("txt/dungeon");
		DicAchievement.Ready("txt/achievement");
		DicCoupon.Ready("txt/coupon");
		DicRelic.MakeDictinary();
		DicShopAuto.MakeDictinary();
		DicShopResoucres.MakeDictinary();
		DicStoryBossPresent.MakeDictinary();
		DicTest.MakeDictinary();
	}
}
