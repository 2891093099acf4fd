using UnityEngine;

/// <summary>
/// Shared layers, tuning constants and frame-rate and sleep settings, all static.
/// </summary>
public class GameSetting : MonoBehaviour {	
	
	public static LayerMask SortingLayerSkill;
	public static LayerMask SortingLayerSingleBattle;
	public static LayerMask SortingLayerDefault;
	public static LayerMask SortingLayer_HeroBase;
	
	public static LayerMask Layer_UI;

	/// <summary>
	/// Listed in order 1 to 4, matching the position constants below.
	/// </summary>
	public static int[] POSITION_ALL = new int[] { POSITION_CHOK, POSITION_WI, POSITION_OH, POSITION_HUHAN };

	public static string[] purchase_codes;

#region CONSTANT
	
	
	public static bool isPvpContentsLock = false;//PVP 컨텐츠 잠김		

	public const string URL_BUNDLE_TEXT = "http://192.168.0.8/bundle/pack.txt";
	public const string URL_BUNDLE = "http://192.168.0.8/bundle/";


	public const string  BAN_USER_SAVEDATA = "BAN";
	public const float DAMAGED_COLOR_TIME		= 0.25f;
	public const float GAUGE_AUTO_INVISIBLE_TIME  = 2f;
	public const float COLLDOWN_SKILL_TIME_BASE = 20.0f;
	public const float COOLDOWN_EXCHANGE = 15.0f;
	
	public const int OFFLINE_GOLD_MULTI_JEWEL = 3;
	
	public const int RANK_C = 4;
	public const int RANK_B = 3;
	public const int RANK_A = 2;
	public const int RANK_S = 1;

	public const int HERO_RATING_LEGEND = 4;
	public const int HERO_RATING_HERO = 3;
	public const int HERO_RATING_MAGIC = 2;
	public const int HERO_RATING_NORMAL = 1;
	public const int MAX_UNIT_RATING = 4;

	public const int HERO_CATEGORY2_HWANG_GUN = 1;
	public const int HERO_CATEGORY2_BLACK_SAN = 2;
	public const int HERO_CATEGORY2_WHITE_PA = 3;
	public const int HERO_CATEGORY2_GANGUN = 4;
	public const int HERO_CATEGORY2_GOLD_GUN = 5;

	public const int HERO_CATEGORY1_HERO = 3;
	public const int HERO_CATEGORY1_ELITE = 2;
	public const int HERO_CATEGORY1_NORMAL = 1;
	
	public const int HERO_RANDOM = -1;
	
	//---스킬 배속
	public const int SKILL_BASE_MULIT = 100;
	
	//시작상수///////////
	
	//직위
	public const int LEADER_NONE = 0;
	public const int START_LEADER_LEVEL = 0; //보스를 잡으면 10올라간다.
	
	//스테이지///
	public const int START_STAGE = 1;
	public const int START_STAR = 1;
	
	//////////////전 스테이지와 연계된 요소/////////////////			
	public const int START_HERO_COUNT = 0;//최초 영웅 유닛의 개수는 처음엔 0으로 초기화한다.
	
	//강화석
	public const int START_GRADEUP_STONE = 0;
	
	//유닛 레벨
	public const int START_LEVEL = 1;

	//여명레벨
	public const int START_LEVEL_RAMPART = 1;
	
	//스킬 레벨
	public const int START_SKILL_LEVEL = 1;			
	
	//유닛 등급
	public const int START_UNIT_RATING = 1;					
	
	//환생
	public const int START_REBIRTH_COUNT = 0; //////게임 출시 상수 : 0
	
	//스킬 포인트
	public const int START_SKILL_POINT = 0;
	
	public const int START_GAEBAL_LEVEL = 1;
	public const int START_GAEBAL_UPGRADE_GOLD = 50;
	
	
	public const int START_RELIC_LEVEL_NOT_OPEND = 0; //레벨 제한 때문에 오픈하지 않는다.
	public const int START_RELIC_PEICE_NOT_OPEND = 0; //유물 파편 오픈하지 않는다.
	public const int START_RELIC_LEVEL = 1; //레벨 제한 때문에 오픈한다.
	
	//유물 스킬 퍼센트///////////////////////
	public const float START_SKILL_PERSENT = 0.0f;
	
	
	///////////유물 상수////////////////////////
	public const int RELIC_OPEN_COUNT = 5;
	
	//유물 업그레이드 확률 factor
	public const int RELIC_UPGRADE_FACTOR = 5;
	//유물 레벨당 퍼센트 factor
	public const int RELIC_EFFECT_FACTOR = 50;//1~6 6~12	
	
	
	//퀘스트 베이스 리셋 시간
	public const int QUEST_RESET_HOUR = 24;
	
	//퀘스트 클리어시
	public const int QUEST_COMPLETE_JEM = 20;
	
	//퀘스트 항상 리셋.
	public const int QUEST_RESET_JEM = 20;
	
	
	//시작레벨
	public const int LEVEL_NO_HAVE_HERO = 1; //영웅까기한 레벨 상수
	public const int STAR_NO_HAVE_HERO = 1; //영웅까기한 스타 상수

	//////몬스터/////////////	
	public const float START_INTERVAL_FROM_ENEMY = 5; //최초 에너미 무브 인터벌 조절
	
	public const float HERO_FOCUS_VALUE = 0.9f; //영웅의 최초 앞쪽 붙이기 값
	
	public const int PLAYER_COUNT = 5; 																
	public const int ENEMY_MAX_COUNT = 10; //적 최대등장 수
	public const float SINGLE_BATTLE_TIME = 10f; //싱글배틀 적용 시간
	public const int SINGLE_BATTLE_REWARD_JEM_COUNT = 10;
	public const int SINGLE_BATTLE_REWARD_RELIC_COUNT = 5;

	//--바르데도로프 거래 팝업
	public const int GRADE_UP_STONE_COUNT = 5;

	//이벤트로 인한 무브 속도 상승
	public const float MOVE_SPEED_BY_EVENT = 5.0f;
	
	///////환생////////////////
	
	//환생시 지위 초기화 기본 보석
	public const int REBIRTH_LEADER_CHANGE_JEM_START = 5;
	
	public const int REBIRTH_STAGE = 10; //10스테이지 이상 도전해야 환생가능
	public const int REBIRTH_STAGE_DIV_FOR_SKILLPOINT = 2; //2*10스테이지당 1포인트
	public const int REBIRTH_GRADE_STONE_MULTI_BY_ADS = 2; //환생광고시 강화석 N배 (환생을 두번, 세번 할때 1이상 나오도록 상수[강화석을 단시간에 필요하다])
	public const int REBIRTH_SP_MULTI_BY_ADS = 2; //스킬포인트 N배
	public const int REBIRTH_SP_MULTI_BY_JEM = 2; //스킬포인트 N배 (광고를 매번 보기 어려우니 젬도 있도록)
	public const int REBIRTH_GRADE_STONE_MULTI_BY_JEM = 2; //환생젬시 강화석 N배
	public const int REBIRTH_USE_JEM = 50; //환생젬 50*지위레벨 만큼 소모한다.
	
	
	/// <summary>
	/// Stage clears divided by this give a level: 200 stages gives level 2.
	/// </summary>
	public const int STAGE_TO_LEVEL = 100; //스테이지 클리어 100당 1레벨씩 증가. 99스테이지-1레벨, 100스테이지-1레벨, 200스테이지-2레벨
	
	//50스테이지
	public const int REBIRTH_50STAGE_BONUS_HERO = 18; //환생 50회 이상
	public const int REBIRTH_50STAGE_BONUS_HERO_COUNT = 1; //환생 50회 이상
	
	//광고 골드, 보석 기본 보상
	public const int Gold_AdsGold = 2000000; //영웅가챠에 다 나가도록
	
	/////숙소내 직위
	public const int KINGDOM_POSITION_COUNT = 4;
	
	public const int POSITION_NO_FILTER = 0;
	public const int POSITION_CHOK = 1;
	public const int POSITION_WI = 2;
	public const int POSITION_OH = 3;
	public const int POSITION_HUHAN = 4;

	
	//광고 보상 종류
	public const int REWARD_GOLD = 1;
	public const int REWARD_JEM = 2;
	
	
	//보석 광고 심플 광고보기
	public const int JEM_OFFLINE_REWARD_MULTI = 15;
	
	//스킬 초기화
	public const int JEM_SKILL_POINT_RESET = 250; //한개 초기화
	/// <summary>
	/// Resetting all costs the price of four single resets, 1000 gems.
	/// </summary>
	public const int JEM_SKILL_POINT_RESET_ALL	= 250 * 4; //한번에 모두 초기화
	
	/////보스 항상 출몰			
	public const int BOSS_STAGE_LOOP = 10; //10스테이지 마다 보스 등장
	
	/////튜토리얼/////	
	public const int TUTORIAL_STAGE_LAST = 4;//튜토리얼 마지막 스테이지
	public const int TUTORIAL_GIVE_HERO_1 = 14;//기사 히어로
	public const int TUTORIAL_GIVE_HERO_2_FOR_STAGE2 = 43;//스내퍼 히어로
	
	public const int TUTORIAL_GIVE_HERO_3_FOR_STAGE3 = 1;//뱀파이어 히어로
	public const int TUTORIAL_GIVE_HERO_4_FOR_STAGE4 = 14;//기사B 히어로
	
	
	public const int TUTORIAL_STAGE2_BOSS = 73;//웨어울프
	public const int TUTORIAL_STAGE3_BOSS = 73;//웨어울프
	public const int TUTORIAL_STAGE4_BOSS = 73;
	
		
	/////////////////던젼 종류///////////
	public const int DUNGEON_COUNT = 4;

	public const int DUNGEON_TICKET_MAX = 5;
	public const int DUNGEON_TICKET_START = 5;
	public const int DUNGEON_TICKET_JEM1 = 150;

	public const int DUNGEON_GRADE_START = 1;
	public const int DUNGEON_INTO_TICKET = 1;
	
	/// <summary>
	/// Three minutes, 180 seconds.
	/// </summary>
	public const float DUNGEON_PLAYTIME_MAX = 60 * 3;

	public const int SHOP_ITEM_ATKUP10_VALUE = 3;

	public const float SHOP_ITEM_COOLDOWN_PERSENT = 0.5f;

	//상점-능력업-게임속도2배 광고
	public const int ShopAbilityUp_Index_AdsGameSpeed2 = 1;
	public const int ShopAbilityUp_Index_AdsGameSpeed2_Time = 20;

	public const int SHOP_PACK_INDEX_4_HEROGET = 4;
	public const int SHOP_PACK_INDEX_NORMAL = 5;

	//보물상자 1개 여는 젬
	public const int EXPEDITION_JEM_UNLOCK_SLOT = 50;
#endregion CONSTANT

	public const int TEST_STAGE_FOR_SKILL_MODE = 11;

	public const int PVP_WIN_POINT = 1;
	public const int PVP_WINAGAIN_POINT = 2;
	public const int PVP_DRAW_POINT = 0;
	public const int PVP_LOSE_POINT = -1;

	public const int PVP_HP_FACTOR = 10;

	public const int PVP_MAP_NUM = 4;

	//TARGET FRAME
	private const string KEY_TARGET_FPS 	= "targetFPS";
	private static int mTargetFPS = 0;
	public const int FPS_15 = 15;
	public const int FPS_30 = 30;
	public const int FPS_60 = 60;


	public static bool _isSleepMode = false; //화면 보호기 모드
	/// <summary>
	/// Leaving sleep restores the saved rate held in mTargetFPS; entering it forces 15 FPS, closes
	/// options and shows the sleep screen.
	/// </summary>
	public static bool isSleepMode
	{
		get { return _isSleepMode; }
		set
		{
			_isSleepMode = value;
			if(!_isSleepMode)
			{
				// Uses the field, not targetFPS, so it is 0 until targetFPS has been read once.
				Application.targetFrameRate =  mTargetFPS;
			}
			else
			{
				Application.targetFrameRate = 15; //목표 프레임
				
				if(UiOption.ins != null)
					UiOption.ins.BtnClose();
				
				if(UiSleepMode.ins != null)
					UiSleepMode.ins.BringIn();
			}
		}
	}
	
	public static int targetFPS //target Frame Rate 15, 30, 60
	{
		get
		{
			// Zero means not loaded yet; the first read takes the saved value, defaulting to 60.
			if(mTargetFPS == 0)
				mTargetFPS = PlayerPrefs.GetInt( KEY_TARGET_FPS, FPS_60 );
			
			return mTargetFPS;
		}
		set
		{
			mTargetFPS = value;
			PlayerPrefs.SetInt( KEY_TARGET_FPS, mTargetFPS );
		}
	}
	
	public static void ToggleTargetFrame()
	{		
		// Cycles 15, 30, 60, then back to 15; any other value is left as is but still applied.
		if(mTargetFPS == 15)
			targetFPS = FPS_30;
		else if(mTargetFPS == FPS_30)
			targetFPS = FPS_60;
		else if(mTargetFPS == FPS_60)
			targetFPS = 15;
		ChangeTargetFrame();
	}
	
	public static void ChangeTargetFrame()
	{
		Application.targetFrameRate = targetFPS;
	}

	//화면사라짐 모드
	private const string KEY_MENU_SORT 	= "KEY_MENU_SORT_0";
	private static int _isHide =1;
	public static int isHide 
	{
		get 
		{
			// Reread from PlayerPrefs on every get, so the field only mirrors the stored value.
			_isHide = PlayerPrefs.GetInt( KEY_MENU_SORT, 1 );
			return _isHide;
		}
		set 
		{
			_isHide = value;
			PlayerPrefs.SetInt( KEY_MENU_SORT, _isHide );
		}
	}

	//정렬레이어
	private static bool mInitlized = false;
	/// <summary>
	/// Looks up sorting and physics layers once; later calls do nothing.
	/// </summary>
	public static void Init_Once()
	{
		if( mInitlized ) return;  
		mInitlized = true;

		SortingLayerSingleBattle = SortingLayer.NameToID("SingleBattle");
		SortingLayerDefault = SortingLayer.NameToID("Default");
		// Hero base shares the Default sorting layer.
		SortingLayer_HeroBase = SortingLayer.NameToID("Default");

		SortingLayerSkill = SortingLayer.NameToID("Skill");
		Layer_UI = LayerMask.NameToLayer("UI");
	}
}
