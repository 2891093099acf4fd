/// <summary>
/// Keys into the localized message table, plus some Korean texts used as they are. Each int is a
/// table key, and the comment beside it shows the Korean text for that key. The int keys have to
/// match the table rows, so renumbering one changes which text appears.
/// </summary>
public class Msg
{
    public const int GAME_SPEED_2 = 20162; // 게임 속도 2배+
    public const int GAME_SPEED_3 = 20163; // 게임 속도 3배+
    public const int ATK_UP_10 = 20164; // 모든 무장의 공격력이 10% 증가합니다

    /// <summary>
    /// Keys 20165 to 20169 follow straight on from the game-speed and attack keys above. Keep them
    /// in step with the matching shop title keys further down.
    /// </summary>
    public const int SkillCoolDown2 = 20165;// 스킬 쿨타임 감소	
    public const int Auto_LevelUp = 20166;  //  자동 레벨업
    public const int Auto_SingleBattle = 20167; // 자동 단일 타겟 전투
    public const int Auto_SkipAds = 20168; // 자동 광고 건너뛰기	주인공 자리 비움 보상 및 자동 영웅 훈련용 보상 획득시 보너스와 추가 보상의 광고가 자동으로 열림니다. 하급광고의 경우 광고가 닫히고 보상이 지급되기까지의 딜레이 시간을 감소시킴.
    public const int Auto_RndItem = 20169; // 자동 무작위 아이템팡 열기	주인공 자리 비움 보상으로 무작위 아이템팡을 열 때 자동으로 여러번 돌려 자주 열리는 결과를 필더링 하여 보여줌.


    /// <summary>
    /// The shortage messages are not in one numeric block. Gem shortage uses 20171 while the others
    /// sit at 20009 to 20012, so do not assume keys next to each other are related.
    /// </summary>
    public const int STAR_LACK = 20009; // 호감도 부족	
    public const int GOLD_LACK = 20010; // 골드 부족	골드 부족합니다..
    public const int JEM_LACK = 20171; // 젬 부족합니다.
    public const int GRADE_UP_STONE_LACK = 20011; // 진화석 부족	진화석 부족합니다.
    public const int SKILL_POINT_LACK = 20012; //스킬 포인트가 부족합니다

    public const int SKILL_POINT_RESET_NO_TARGET = 20172; // 초기화 할 스킬이 없습니다;
    public const int SKILL_POINT_RESET_ALL_TICKET_COUNT = 20173; // 초기화 권 부족 x1
    public const int SKILL_POINT_RESET_COMPLETE = 20174; // 스킬포인트 초기화 성공했습니다;
    public const int SELL_FAIL_PLACED_HERO = 20013; // 출전중인 무장은 판매할 수 없습니다.
    public const int SELL_FAIL_NOT_HAVE_HERO = 20014; // 무장이 없습니다.
    public const int HERO_GRADE_UP_FAIL_FULL_GRADE = 20019; // 최대 진화하였습니다.
    public const int PURCHASE_WORKING = 20020; // 현재 결제 진행 중입니다.
    public const int PURCHASE_AGAIN_LATER = 20021; // 현재 구매가 불가능합니다. 잠시 후 다시 시도해 주십시요.
    public const int CANCEL = 20023; // 취소	
    /// <summary>
    /// The stored Korean text for this key holds two messages. The X placeholder in the second half
    /// stands for the hero name.
    /// </summary>
    public const int ASK_HERO_SELL = 20024; // 출전중인 무장은 판매할 수 없습니다.	X를(을) 판매할까요?
    /// <summary>
    /// Contains a {0} placeholder, so the text must go through string.Format with a class name
    /// argument.
    /// </summary>
    public const int CLASS_N = 20026; // {0} 클래스	{0} 병과
    public const int GRADE_UP_STONE = 20027; // 진화석
    public const int NAME_X = 20175; // {0}의 이름

    public const int FAIL_GradeUp_ByPersent = 20176; // 이런! 진화에 실패하였습니다!
    public const int HERO_DETAIL_ASK_GRADE_UP = 20177; // 다음 진화는 {0}를 소환하여 진화할 수 있습니다.
    public const int HERO_DETAIL_ASK_STAR_UP = 20028; //호감도가 부족하여 돈을 벌어 올려야 합니다
    public const int HERO_DETAIL_ASK_RATING_UP = 20029; // 최대 진화하면 등급이 상승하여 강해집니다.
    public const int HERO_DETAIL_ASK_SKILL_UP = 20030; // 영웅의 스킬데미지가 상승하면 타겟에게 주어지는 스킬의 데미지가 상승합니다.

    //Local Msg : 튜토리얼에서 사용하는 메시지

    public const int TUTORIAL_LOCK_BY_TUTORIAL = 20031; // 튜토리얼 진행이 선행 되어야 합니다.
    /// <summary>
    /// The {0} here is the success percentage inserted by the caller.
    /// </summary>
    public const int RatingUpPserent = 20178; //  {0}% 확률로 진화성공

    public const int TUTORIAL_001 = 20032; // 훈련소에서 다양한 무장을 훈련시킬수 있습니다. 
    public const int TUTORIAL_002 = 20033; // 300만(원)의 호감도를 채우면 다양한 기술을 연구할 수 있습니다.
    public const int TUTORIAL_003 = 20034; // 훈련소의 상세보기를 확인하세요.
    /// <summary>
    /// Tutorial keys are numbered by step, but the key values skip where steps are missing. For
    /// example, 045 and 046 have no keys, so 044 maps to 20190 and 047 maps to 20193.
    /// </summary>
    public const int TUTORIAL_004 = 20035; // 무장을 출전시키려면 [출전하기] 버튼을 누르세요. 반대로 무장을 대기시키려면 [대기하기] 버튼을 누르세요.	
    public const int TUTORIAL_005 = 20036; // [호감도]를 [1,000,000]원 이상 벌어 둔 상태이세요.
    public const int TUTORIAL_006 = 20037;// 새로운 무장을 훈련하려면 [소환하기] 버튼을 누르세요.
    public const int TUTORIAL_007 = 20038;// 등급이 오르면 해당 무장의 성능을 충분히 활용할 수 있을 겁니다.
    public const int TUTORIAL_008 = 20039;//[업그레이드]를 10회 이상 채우면 [진화]를 수행할 수 있습니다. 
    public const int TUTORIAL_009 = 20040;// 해당 무장의 [진화]를 시도해 보세요.
    public const int TUTORIAL_010 = 20041;// 무장을 [진화]시킬 수 있으십니다. [진화석]을 5개 이상 모아두세요.	
    public const int TUTORIAL_011 = 20042;//  등급이 오르면 계급도 진화합니다. 강한 무장을 출전시키세요. 
    public const int TUTORIAL_033 = 20179; // [진화석]을 획득할 수 있는 양만큼 보유한 상태입니다. 
    public const int TUTORIAL_034 = 20180; // 무장의 성장에 필요한 다양한 재화가 숨겨져 있을 수 있습니다.
    public const int TUTORIAL_035 = 20181; // 파괴된 유적은 주기적으로 다시 돌아옵니다. 
    public const int TUTORIAL_036 = 20182; // [세상을 떠도는 상인 '자유상' 을 찾아 클릭하세요. 
    public const int TUTORIAL_037 = 20183; // [현자탑]을 이용할 수 있습니다. [지식]을 획득할 수 있는 양만큼 보유한 상태입니다.
    public const int TUTORIAL_038 = 20184; // [지식]은 [현자탑]에서 책을 작성하는 재료입니다.
    public const int TUTORIAL_039 = 20185; // [현자탑] 이용을 위해 충분한 [지식]보유한 상태이세요. 
    public const int TUTORIAL_040 = 20186; // [분실된 상자]를 획득하면 주기적으로 [지식]을 자동으로 획득 합니다.
    public const int TUTORIAL_041 = 20187; // 등급이 오르면 강해집니다.
    public const int TUTORIAL_042 = 20188; // 무장등급은 계급 상승 치유 강화 진화 총 4가지 방법이 있습니다. 
    public const int TUTORIAL_043 = 20189; // 계급은 하급->중급->상급->특급->영웅->전설 이렇게 상승합니다. 
    public const int TUTORIAL_044 = 20190; //계급이 상승하려면 진화를 수행해야 합니다. 
    public const int TUTORIAL_047 = 20193; // 진화는 해당 무장 전용의 진화석을 많이 소비하여 진화해야 합니다. 
    public const int TUTORIAL_048 = 20194; // 충분한 진화석을 소비하여 진화를 시도하세요. 
    public const int TUTORIAL_049 = 20195; // 해당 무장에 연결된 진화석을 획득할 수 있는 양만큼 보유한 상태입니다. 
    public const int TUTORIAL_050 = 20196; // [업그레이드] [진화]를 수행할 수 있습니다. [골드]을 획득할 수 있는 양만큼 보유한 상태입니다.
    public const int TUTORIAL_051 = 20197; // [업그레이드]는 [골드]를 재료로 하여 수행합니다.
    /// <summary>
    /// No comment text is given for this key. Confirm its meaning against the message table before
    /// using it.
    /// </summary>
    public const int TUTORIAL_052 = 20198;
    public const int TUTORIAL_054 = 20200; // [업그레이드] 강화연습권 입니다. 
    public const int TUTORIAL_056 = 20202; // [포목상자] 강화확률을 100% 만듭니다.
    public const int TUTORIAL_057 = 20203; // [업그레이드] 작업을 10회 수행하였습니다. 
    public const int TUTORIAL_058 = 20204; // 최강의 무장에 맞서기위해 [희귀] 이상이 무장을 차출하십시요.
    public const int TUTORIAL_059 = 20205; // 무장의 상세정보를 확인해 보세요. 
    public const int TUTORIAL_060 = 20206; // 특성은 무장이 훈련소에서 훈련을 통해 독립적으로 성장한다는 의미입니다.
    public const int TUTORIAL_061 = 20207; // <스펙 포인트>는 무장 상세페이지에서만 보여집니다.
    public const int TUTORIAL_062 = 20208; // <스펙 포인트> 는 무장이 훈련을 할 때 독립적으로 상승하는 수치입니다. 
    public const int TUTORIAL_063 = 20209; // 내가 지금 획득할 수 있는 가치는 스펙포인트[{0}] 입니다.	
    public const int TUTORIAL_064 = 20210; // 해당 무장을 지금부터 [출전] 시켜서 강화할수 있습니다.    
    public const int TUTORIAL_065 = 20211; // 이전 씬으로 돌아가겠습니까?    

    //Local Msg : 플레이 게임 사용하는 메시지

    public const int GOOGLE_PLAY_LOGIN_FAIL = 20043; // 구글 로그인에 실패하였습니다..\n 화면상단의 구글 버튼을 눌러 다시시도하세요.
    public const int GOOGLE_TRY_LOGIN = 20044; // 구글 로그인을 진해행 중입니다...
    /// <summary>
    /// Although the name says Google, the recorded text is a warning about an abnormal stage
    /// reached.
    /// </summary>
    public const int GOOGLE_ERROR_BAD_ID = 20212; // 도달한 스테이지가 이상합니다..\n 치트를 사용하신 경우 이 메시지를 무시하시면 됩니다.
    public const int GOOGLE_PLAY_META_X = 20046; // 계정 전환은 1회만 가능합니다. X를(을) 구글 계정에 연결할까요?
    public const int GOOGLE_PLAY_LOAD_FAIL = 20047; // 구글 클라우드에서 데이터 불러오기를 실패 하였습니다.
    public const int GOOGLE_PLAY_LOAD_FAIL_X = 20048; // 구글 클하우드의 데이터를 불러오는 과정에서 실패하였습니다. 네트워크가 원할하지 않거나, 갑작스런 게임 종료로 인식하고 게임셋팅을 갱신하지 않습니다..
    public const int GOOGLE_PLAY_SAVE_FAIL = 20049; // 구글 클라우드로 데이터 저장을 실패 하였습니다.
    public const int GOOGLE_PLAY_SAVE_FAIL_X = 20050; // 데이터 저장중 오류가 발생하였습니다. 다시 시도해주세요.

    public const int OFFLINE_OFFLINETIME_X = 20053; // 오프라인 시간은 {0} 분입니다.
    public const int OFFLINE_CLEAR_STAGE_X = 20054; // 클리어 스테이지 {0}+ 스테이지를 진행하였습니다.‘나’자리비움동안결과
    /// <summary>
    /// The recorded text is a note about an ad queue, not the gem question the name suggests.
    /// </summary>
    public const int OFFLINE_ASK_GAIN_BY_JEWEL = 20213; // 광고 URL QUE FULL
    public const int Offline_Ranking = 20214; // 자리를 비운 동안 {0}위 했습니다.

    public const int SHOP_ASK_LACK_JEWEL_GO_SHOP = 20056; // 젬이 부족합니다!, 가게로 이동하시겠습니까?
    public const int SHOP_ASK_DESC1 = 20215; // 게임속도 2배+ 를 {0}{1}을(를) 사용하시겠습니까?
    /// <summary>
    /// Takes four format arguments, in pairs of amount and unit for what is held and what is
    /// required.
    /// </summary>
    public const int SHOP_ASK_DESC2 = 20216; // {0}{1}에서 {2}{3}이 필요합니다. 그래도 사용하시겠습니까?
    public const int SHOP_ASK_USE_NORMAL_FREE = 20217; // {0}{1}을(를) 사용하시겠습니까?
    public const int SHOP_TITLE = 20218; // 가게
    public const int SHOP_TITLE_ABILITYUP_GAMESPEED2 = 20219; // 게임속도 2배+
    public const int SHOP_TITLE_ABILITYUP_GAMESPEED3 = 20220; // 게임속도 3배+
    public const int SHOP_TITLE_ABILITYUP_ATKUP10 = 20221; // 공격력 10% 업!
    /// <summary>
    /// The recorded text gives a 20 percent cooldown cut per use, with a maximum total of 90
    /// percent.
    /// </summary>
    public const int SHOP_TITLE_ABILITYUP_SKILL_COOLDOWN_2 = 20222; // 스킬 쿨다운 -20%(최대 90%)
    public const int SHOP_AUTO_ITEM_TITLE_TIME = 20223; // {0} 기간제
    public const int SHOP_AUTO_ITEM_TITLE_COUNT = 20224; // {0} 횟수제
    /// <summary>
    /// The hour and minute keys sit at 20522 and 20523, away from the other shop keys. They are
    /// filled into the {0} of SHOP_AUTO_ITEM_TITLE_TIME.
    /// </summary>
    public const int SHOP_AUTO_ITEM_TITLE_HOUR = 20522; // 시간
    public const int SHOP_AUTO_ITEM_TITLE_MIN = 20523; // 분
    public const int SHOP_RESOURCES_TITLE_GOLD = 20225; // {0}G 획득
    public const int SHOP_RESOURCES_TITLE_SKILLPOINT = 20226; // {0}SP 획득
    public const int SHOP_RESOURCES_TITLE_GradeUpStone = 20227; // {0} {1}석 획득
    public const int SHOP_AUTO_TITLE_ALL_LEVELUP = 20229; // 자동 레벨 업
    public const int SHOP_AUTO_TITLE_SINGLEBATTLE = 20230; // 자동 단일 전투
    public const int SHOP_AUTO_TITLE_SkipAds = 20231; // 자동 광고 건너뜀
    public const int Shop_Auto_Title_RndItem = 20232; // 자동 보물 상자 획득
    public const int SHOP_JEM_TITLE = 20233; // 재능자 격문X개 획득
    public const int ADS_NOT_READY = 20057; // 광고가 준비되지 않았습니다. 나중에 다시 시도해 주세요.
    public const int ADS_SKIPPED = 20058; // 기대에 부응하지 못해 죄송합니다. 추가 보상을 받지 못하였습니다.
    public const int SEE_ADS = 20234; // {0} 보상광고 보기
    public const int ADS_HAS_WAIT_TIME = 20235; // 광고 보상 준비중입니다. 잠시만 기다려주세요.
    public const int COMMON_OK = 20071; //확인	
    public const int CLASS_TANKER = 20085; //탱커
    public const int CLASS_MELEE_ATTACKER = 20086; //근딜러
    public const int CLASS_MAGIC_ATTACKER = 20087; //원딜러
    public const int CLASS_RANG_ATTACKER = 20088; //궁사
    public const int CLASS_HEALER = 20089; //힐러	
    public const int CLASS_SUPPORTER = 20090; //서포터
    public const int TOUCH_TO_JUMP = 20236; //스킵하려면 아무곳이나 터치해주세요
    public const int TOUCH_TO_CLOSE = 20237; //아무곳이나 터치하여 닫습니다.

    //tutorial
    public const int TUTORIAL_018 = 20124; // 첫 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_019 = 20125; // 대기 슬롯 두 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_020 = 20126; // 세 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_021 = 20127; // 네 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_022 = 20128; // 다섯 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_023 = 20129; // 여섯 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_024 = 20130; // 일곱 번째 튜토리얼로 돌아가시겠습니까?
    /// <summary>
    /// The recorded text says the sixth tutorial, the same as TUTORIAL_023, and TUTORIAL_026 has no
    /// key.
    /// </summary>
    public const int TUTORIAL_025 = 20131; // 여섯 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_027 = 20133; //열 번째 튜토리얼로 돌아가시겠습니까?
    public const int TUTORIAL_028 = 20134; // 체력은 공격받은 횟수에 비례하여 감소하며 물리/마법 방어력과 블록 확률을 수치에 대입된 만큼 감소시킵니다.
    public const int TUTORIAL_029 = 20135; // 첫 번째 슬롯은 9명의 무장을 출전 시킬 수 있는 대기 슬롯입니다. 무장의 체력을 회복할 수 있고 특별한 효과가 있습니다.
    public const int TUTORIAL_030 = 20136; // 슬롯의 우측 상단에 있는 무장은 대기 우선 순위에 따라 슬롯의 아래에 위치한 무장들 중 체력이 가장 낮은 무장과 위치를 교체합니다.
    public const int TUTORIAL_031 = 20137; // 첫 번째 슬롯의 좌측 하단에 있는 무장을 선택해주세요.
    public const int TUTORIAL_032 = 20138; // 첫 번째 슬롯 우측 하단에 있는 무장을 더블 탭하면 자동으로 체력이 가장 낮은 무장으로 교체합니다.

    public const int UNKNOWN = 20142; // 알 수 없음
    public const int RANKING_UPDATE_NOW = 20143;
    public const int RANKING_DATA_NO = 20148; // 데이터가 없습니다.
    /// <summary>
    /// The text uses \n line breaks. The UI label needs to render several lines.
    /// </summary>
    public const int RANKING_REWARD_DESC = 20238; // 일반 랭킹은 하루 2번, 길드 랭킹은 하루 1번 보상을 획득할 수 있으며,\n'내 정보'를 터치하여 보상횟수를 확인할 수 있습니다.\n또한 랭킹은 항상 최근 1시간전 기록이 반영됩니다.

    public const int REBIRTH_ASK_USE_X_JEM = 20152; // {0} 와 {1} 을(를) 사용하여 환생할까요?
    /// <summary>
    /// This is fixed Korean text, not a table key, so it is not localized. {1} counts up toward the
    /// 5 story rebirths.
    /// </summary>
    public const string REBIRTH_BONUS_GUIDE = "스토리 환생 5회\n{0} 지급({1}/5)";
    public const int LACK_JEM = 20153; // 재능자 격문이 {0} 부족합니다.

    /// <summary>
    /// Constants of type string are shown exactly as written here in every language, unlike the int
    /// keys.
    /// </summary>
    public const string NETWORK_RANKING_DOWNLOAD = "랭킹 정보를 가져오는 중입니다";
    public const string NETWORK_SAVEDATA = "데이터 저장중...";
    public const int NETWORK_WAIT = 20242; // 네트워크 진행중입니다. 잠시만 기다려 주세요.
    public const int LEADER_NAME_NOT_YET = 20243;
    public const int LEADER_BUFF_GUDIE_1 = 20244; // {0}병과에게 '{1} 필드' 보너스(+{2}%효과) 적용\n주력 : {3}, 부주력 : {4}

    public const int REBIRTH_DESC_GET_BONUS_SKILLPOINT = 20245; // *보너스로 추가 +{0} 스킬포인트를 획득하였습니다.
    public const string REBIRTH_DESC_GET_BONUS_GRADESTONE = "*보너스로 추가 +{0} 진화석을 얻었습니다.";
    public const int REBIRTH_CAN_STROY_REBIRTH = 20247; // 스토리용 환생이 가능합니다. 환생을 진행하시겠습니까?
    public const int REBIRTH_CAN_STROY_REBIRTH_AT = 20248; // 현재 횟수로는 스토리용 환생이 불가능합니다.
    public const string REBIRTH_CAN_STROY_REBIRTH_COUNT = "스토리 환생 횟수 : {0}";

    public const int NET_ERROR_DB_CONNETION = 20251; // 웹 서비스 데이터베이스 연결에 실패하였습니다.
    public const int NET_ERROR_DB_QUERY_FAIL = 20252; // 데이터베이스 쿼리문 실행에 실패하였습니다.
    public const int NET_ERROR_NOTICE_NO_DATA = 20253; // 공지사항 공지글이 없습니다.
    public const int NET_ERROR_CREATE_EXIST_USER = 20254; // 계정 만들기에 실패하였습니다.
    /// <summary>
    /// Both account creation failures are recorded with the same Korean text.
    /// </summary>
    public const int NET_ERROR_CREATE_USER_FAIL = 20255; // 계정 만들기에 실패하였습니다.
    public const int NET_TIME_OUT = 20256;  // TimeOut

    // string format
    public const string X_X = "{0}/{1}";
    public const string X_N = "x{0}";
    public const string X_N2 = "x";
    /// <summary>
    /// The recorded text keeps a colour tag in square brackets, so it must go to a label that
    /// parses that markup.
    /// </summary>
    public const int X_SPEEDBOOST = 20258; // x{0}[00FFDCFF]+{1}
    public const int X_SPEED = 20260; // x{0}

    public const int WAVE_X_X = 20261;
    /// <summary>
    /// Gives, for example, "Lv5 Archer" for level 5 and the name "Archer".
    /// </summary>
    public const string LEVEL_NAME = "Lv{0} {1}";
    public const string X_X_SPACE = "{0} / {1}";
    public const string X_X_SPACE_BRACE = "({0} / {1})";
    /// <summary>
    /// For example, 2 and 1 give "x2" followed by "+1" in the bracketed colour.
    /// </summary>
    public const string X_ADS_PLUS = "x{0}[27FF29FF]+{1}";
    public const string X_X_GET = "{0}x{1}";

    public const int FREE_X = 20267;
    public const int ACHIEVEMENT_COMPLETE_TITLE_X = 20268;

    public const int TITLE_VERSION_CHECK_START = 20269; //버전체크중...
    public const int TITLE_SERVER_LOGIN = 20270; // 서버 연결중...
    public const int TITLE_ITEM_GET = 20271;

    public const int VERSION_UP_MOVE_TO_DOWNLOAD_PAGE = 20272;

    public const int SURVEY_AFTER_REBIRTH = 20273;
    public const int SYSTEM_MESSAGE_SKILL_FAIL_DISTANCE = 20274;

    /// <summary>
    /// This is a static field, not a const, so it can be changed at run time. The same holds for
    /// the other static members below.
    /// </summary>
    public static string TITLE_SYSTEM_ERROR = "시스템 오류";

    public const string LOCK_BY_BETA_VERSION = "베타 버전에서는\n사용할 수 없습니다."; // 베타 버전에서는 사용할 수 없습니다.
    public const int ASK_GO_SHOP_ITEM_LACK = 20276;
    public const int JEM = 20277;

    /// <summary>
    /// Fixed Korean text shown for a permanently banned account. It is not looked up in the message
    /// table.
    /// </summary>
    public static string BAN_USER_MSG = "영구정지 계정입니다.";

    public const string GOLD_ENG = "G";
    public const string SkillPoint_Eng = "sp";

    /// <summary>
    /// The recorded example shows the currency code followed by a price in brackets. COST_USD
    /// supplies the code.
    /// </summary>
    public const int COST_LANGUAGE = 20280; // “USD(99.75)” 
    public const string COST_USD = "USD";

    public const string REBIRTH_ASK_RANKING_NOT_GO_FORCE = "네트워크가 불안정합니다.\n지금 환생하면 랭킹 보상을 받으실 수 없습니다.\n계속 진행 하시겠습니까?";

    public const string GOOGLE_PLAY_USE_BY_GUEST = "게스트 유저는 사용할 수 없습니다.";
    public const string GOOGLE_SAVE_LOGIN_FIRST = "구글로 계정 전환 후\n사용할 수 있습니다.";
    public const string GOOGLE_SAVE_SUCCESS = "구글 클라우드에 저장되었습니다.";
    public const string GOOGLE_LOAD_NODATA_TO_LOAD = "불러올 데이터가 없습니다.";

    /// <summary>
    /// The keys from 10001 to 10013 form a separate range from the 20000-series keys.
    /// </summary>
    public static int DESC_REBIRTH_STATE = 10001;
    public static int DESC_LEADER_STATE = 10011;
    public static int DESC_LEADER_STATE_ENEMY = 10012;
    public static string DESC_REBIRTH_LDEADER_LEVEL = "영웅 레벨 : {0}레벨";
    public static string DESC_REBIRTH_COUNT = "환생 횟수 : {0}번";
    /// <summary>
    /// The trailing comments hold the recorded Korean text for each key.
    /// </summary>
    public static int POSITION_1 = 10004;// "기본";
    public static int POSITION_2 = 10005;// "활성";
    public static int POSITION_3 = 10006;// "평원";
    public static int POSITION_4 = 10007;// "숲속";
    public static int ATK_PLUS_X = 10008;// "공격력 +{0}%";
    /// <summary>
    /// The recorded format puts a count in brackets, so 3 gives "(x3회)".
    /// </summary>
    public static int COUNT_X = 10009;// "(x{0}회)";
    public static int COUNT_LOOP = 10013;// "성무";

    public static int DESC_CLASS_TANKER = 20000; // 「방패를 휘두르는 자」
    public static int DESC_CLASS_MELEE_ATTACKER = 20001; // 「검을 휘두르는 자」
    public static int DESC_CLASS_RANGED_ATTACKER = 20002; // 「활을 쏘는 자」
    public static int DESC_CLASS_MAGICAL_ATTACKER = 20003; // 「마법을 사용하는 자」
    public static int DESC_CLASS_HEALER = 20004; // 「환자를 치료하는 자」
    public static int DESC_CLASS_SUPPORTER = 20005; // 「무기를 지닌 자」

    public static int NETWORK_CONNECTION_FAIL = 20006; // 네트워크 접속 실패.
    public static int NETWORK_CONNECTION_FAIL2 = 20158; // 네트워크 접속 중입니다. 네트워크 접속에 실패하였습니다.
    public static int SUCCESS = 20007; // 성공!
    public static int GOLD = 20159; // 골드
    public static int SKILL_POINT = 20160; // 스킬 포인트
    public static int DUNGEON_TICKET = 20161; // 던전 입장권

    public static string NOTICE = "알림";
    /// <summary>
    /// Two lines of text: the label, then current over needed. For example, 4 and 10 give "진화" on
    /// the first line and "4/10" on the second.
    /// </summary>
    public static string BTN_GRADE_UP = "진화\n{0}/{1}";
    public static string BTN_GRADE_UP_MAX = "최대\n진화";
    /// <summary>
    /// Takes three arguments: the damage percent first, then current and maximum.
    /// </summary>
    public static string BTN_SKILL_UP = "스킬 데미지 +{0}%\n{1}/{2}";
    public static string UPGRADE_X_X = "업그레이드\n{0}/{1}";
    public static string TITLE_SELL = "판매";
    public static string Lv = "Lv.";
    public static string READY_DOWNLOAD_SAVEDATA = "데이터 확인중...";
    public static string OFFLINE_TITLE_REWARD = "오프라인 보상";
    /// <summary>
    /// {0} is the amount of gold produced offline, inserted between line breaks.
    /// </summary>
    public static string OFFLINE_REWARD_GET = "오프라인 동안 \n{0}골드를\n생산했습니다";
    public static string ADS_FAILED = "광고가 실패되었습니다";
    public static string OPTION_LANGUAGE_SELECT = "언어 선택";
    public static string OPTION_LANGUAGE_SELECTED = "언어 : 한국어";
    public static string OPTION_HELP = "도움말";
    public static string OPTION_USER_INFO_USE = "개인정보 보호정보";
    public static string OPTION_TERMS_OF_USE = "이용 약관";
    public static string OPTION_CREATOR = "제작진";
    public static string OPTION_ACCOUNT_TO_GOOGLE = "구글로 계정 전환";
    public static string OPTION_GOOGLE_LOGINED = "구글 로그인 되었습니다.";
    public static string OFFLINE_DESC1 = "주인공이 자리를 비운 동안에 적을 토벌하여 스테이지를 올라갔습니다";
    public static string OFFLINE_GET_HERO = "수집무장";
    public static string OFFLINE_GET_HERO_NOT = "수집된 무장이 없습니다.";
    public static string OFFLINE_GOLD3 = "금자\n골드 3배";

    public static string NOTICE_CHECKING = "공지사항을 확인중입니다";
    public static string BATTLE_NOW = "출전";
    public static string BATTLE_WAIT = "대기";
    public static string RESEARCH = "개발";
    public static string REBIRTH = "환생";

    public static string DOGAM_NEW = "신규";
    public static string DOGAM_CAN_UPGRADE = "강화가능";
    public static string DOGAM_BATTLE_NOW = "출전중";
    public static string DOGAM_FILTER_ALL = "전체리스트";
    public static string DOGAM_FILTER_TITLE = "검색필터";
    public static string DOGAM_EXIT = "나가기";
    public static string HERO_SIDE = "병과";
    public static string GRADE = "그레이드";
    public static string LEVEL = "레벨";
    public static string SORT_UP = "오름차순";
    public static string SORT_DOWN = "내림차순";

    public static string DOGAM_PLACE_HERO = "출전하기";
    public static string DOGAM_ABILITY = "능력치";
    public static string DOGAM_GROW = "성장";

    public static string ABILITY_HP = "생명력 HP";
    public static string ABILITY_ATK = "물리공격력";
    public static string ABILITY_DEF = "물리방어력";
    public static string ABILITY_MATK = "마법공격력";
    public static string ABILITY_MDEF = "마법방어력";
    public static string ABILITY_HIT_RATE = "적중률";
    public static string ABILITY_BLOCK_RATE = "블럭률";

    public static string ABILITY_SELL_HEROS = "캐릭터 판매";
    public static string DOGAM_CLASS_UP = "클래스 진화";
    public static string REVOLUTION = "진화";
    public static string DOGAM_HERO_UP = "캐릭터 강화";
    public static string DOGAM_SKILL_UP = "스킬 강화";

    /// <summary>
    /// The rating labels follow normal, hero, rare, legend order in the source, not rank order.
    /// </summary>
    public static string RATING_NORMAL = "일반";
    public static string RATING_HERO = "영웅";
    public static string RATING_MAGIC = "희귀";
    public static string RATING_LEGEND = "전설";

    public static string ABILITY_UP = "강화";
    public static string TOUCH_ANY_TO_CANCEL = "아무곳이나 터치하여 취소합니다";
    public static string RAMPART_AUTO_GET = "자동징수 실행";

    /// <summary>
    /// Tutorial steps 012 to 017 are fixed Korean strings, while the nearby steps are table keys.
    /// </summary>
    public static string TUTORIAL_012 = "우측 하단 슬롯은 대기 슬롯입니다.";
    public static string TUTORIAL_013 = "대기 슬롯에 있는 무장은 HP가 서서히 회복됩니다."; 
    public static string TUTORIAL_014 = "우측 하단의 무장을 선택하세요.";
    public static string TUTORIAL_015 = "좌측 하단의 무장을 선택하세요.";
    public static string TUTORIAL_016 = "우측 하단의 무장을 더블탭 하면 우측의 무장 중 체력이 가장 낮은 무장과 자동으로 교체 됩니다.";
    public static string TUTORIAL_017 = "한번 더 눌러주세요.";

    public static string IAP_ALREADY_PROCESSING = "결제가 진해행 중입니다.";
    public static string IAP_PRODUCT_NOT_EXIST = "구매하려는 제품이 없습니다.";
    public static string IAP_NOT_INITLIZED = "결제 모듈이 초기화되지 않았습니다.";

    public static string RANKING_REBIRTH_DO = "환생하기";
    public static string RANKING_LAST_STAGE = "도달 스테이지";
    public static string RANKING_REBIRTH_REWARD = "환생 보상";
    public static string RANKING_REBIRTH_DESC = "환생하면 도달 스테이지에 따라 스킬 포인트를 받고, 처음으로 돌아갑니다.환생할수록 획득 골드 량이 증가합니다.무장의 진화도, 업그레이드 수, 스킬 강화도, 진화석 수, 스킬 포인트는 유지됩니다.";
    public static string RANKING_UPDATE_FAIL = "랭킹 업데이트 실패..\n터치하면 다시 시도합니다.";
    public static string RANKING_USE_AFTER_CONNECT_GOOGLE = "구글 연동 후\n사용 가능합니다.";
    public static string RANKING_HOW_TO_GOOGLE_CONNECT = "* 옵션에서 연동할 수 있습니다";
    public static string REBIRTH_GET_RANK_FAIL = "랭킹 데이터 가져오기 실패.";

    public static string RANK_REWARD_TITLE = "랭킹 순위 보상";
    /// <summary>
    /// {0} is the rank and {1} is the number of evolution stones awarded.
    /// </summary>
    public static string RANK_REWARD_DESC = "{0}위 하셨습니다.\n순위 보상으로 진화석 {1}개 획득!!";

    public static string DOGAM_TRAIN_HERO = "훈련하기";

    public const int REBIRTH_DESC_LEADER_MENT_1 = 20287;    
    public const int REBIRTH_DESC_LEADER_MENT_2 = 20288;    
    public const int REBIRTH_DESC_LEADER_MENT_3 = 20289;    
    public const int REBIRTH_DESC_LEADER_MENT_4 = 20290;

    public const int RELIC_GET = 20170; // 유물을 획득하였습니다.
    public const int RELIC_FAIL_NOT_ITEM = 20292; // 소유를 제거한 유물 조각이 없습니다.
    public const int RELIC_UPGRADE_FAIL_MAX = 20293; // 이미 최고 단계 입니다.\n더이상 강화 할 수 없습니다.
    /// <summary>
    /// Both this key and the next have the same recorded text.
    /// </summary>
    public const int RELIC_UPGRADE_FAIL_NEED_PIECE = 20294; // 유물을 강화하려면
    public const int RELIC_LEVELUP_NEED_PIECE = 20295; // 유물을 강화하려면
    public const int RELIC_CURRENT_HAVE_PIECE = 20296; // (보유 : X)
    public const int RELIC_ABILITY_GAEBAL_TIME_DOWN = 20297; // 개발자의 서재\n[010000]개발 쿨다운 감소
    public const int RELIC_ABILITY_MINION_DEF_DOWN = 20298; // 고급진 볼품견\n성무 물리 방어력 감소
    public const int RELIC_ABILITY_ACHIVEMENT_REWARD_UP = 20299; // 전설의 마패더리\n업적 보상 보너스
    public const int RELIC_ABILITY_BOSS_ATK_DOWN = 20300; // 엄격함의 예을용검\n보스 물리 공격력 감소
    public const int RELIC_ABILITY_LEVELUP_GOLD_DOWN = 20301; // 장인의 호미\n레벨업 골드 감소
    public const int RELIC_ABILITY_MINION_HP_DOWN = 20302; // 오래된 넝마조가리\n성무 체력 감소
    public const int RELIC_ABILITY_GAEBAL_REWARD_UP = 20303; // 인간의 정신 빨아먹는 기계\n개발 보상 증가
    public const int RELIC_ABILITY_GAEBAL_COST_DOWN = 20304; // 커피만 주는 회사\n개발 비용 감소
    public const int RELIC_ABILITY_KILL_GOLD_UP = 20305; // 대지의 날개\n적 처치시 골드 획득 증가
    public const int RELIC_ABILITY_BOSS_DEF_DOWN = 20306; // 피조물을 벽으로 만드는 강령술\n보스 방어력 감소
    public const int RELIC_ABILITY_MINION_ATK_DOWN = 20307; // 지혜의 수염\n성무 공격력 감소
    public const int RELIC_ABILITY_BOSS_HP_DOWN = 20308; // 최초의 키보드\n보스 체력 감소
    public const int RELIC_ABILITY_HP_UP = 20309; // 공짜 밥\n모든 영웅의 체력 증가
    public const int RELIC_ABILITY_ATK_UP = 20310; // 흉악한 대정령의 눈깔\n모든 영웅의 공격력 증가
    public const int RELIC_ABILITY_MATK_UP = 20311; // 설정맛집 지팡이\n모든 영웅의 마법공격력 증가
    public const int RELIC_ABILITY_DEF_UP = 20312; // 트리케라톱스 이빨\n' 모든 영웅의 방어력 증가 ’
    public const int RELIC_ABILITY_MDEF_UP = 20313; // 생존을 위한 진화\n모든 영웅의 마법방어력 증가

    public const int NET_ERROR_SET_USER_NAME_BAD = 20314; //유저 이름 등록에 실패하였습니다.
    public const int NET_ERROR_SetUserName_SpcialLetter = 20315; // 유저 이름에는 특수 문자를 넣을 수 없습니다.
    public const int NetErr_SetUserName_Space = 20316; // 유저 이름에는 스페이스(Space)를 넣을 수 없습니다.
    /// <summary>
    /// The recorded text gives a limit of fewer than 6 characters for user names.
    /// </summary>
    public const int Err_SetUserName_OverCount = 20317; // 유저이름에는 6개 이상의 문자를 넣을 수 없습니다.
    public const int NET_ERROR_SET_USER_NAME_EXIST = 20318; // 이미 사용중인 이름입니다.
    public const int NET_ERROR_DB_QUERY_UPDATE_NOTHING = 20319; // DB 쿼리문 : 업데이트 수행중 업데이트된 내용이 없습니다.
    public const int NET_ERROR_PARAMETER_BAD = 20320; // 파라메터가 운바르지 않습니다.
    /// <summary>
    /// A save is rejected when its play time is smaller than the one already on the server.
    /// </summary>
    public const int NET_ERROR_SAVEDATA_PLAYTIME_SMALL = 20321; // 저장하려는 Play_Time이 기존 서버의 것보다 작아 저장을 거부 하였습니다.
    public const int NETWORK_USING = 20322; // 네트워크 사용중 입니다.

    public const int X_HELLO = 20323;
    public const int TOUCH_START = 20502;

    public const int TITLE_HERO_DOGAM = 20324;
    public const int TITLE_HERO_DETAIL = 20325;
    public const int TITLE_HERO_SELECT = 20326;
    public const int TITLE_GROWUP = 20327;
    public const int TITLE_INTRODUCE = 20328;
    public const int HERO_PLACE_ERR_DEAD_TARGET = 20329;

    public const int HERO_PLACE_ERR_SINGBATTLE_MODE = 20330;
    public const int DUNGEON_DESC_INTO_LV = 20427;
    public const int DUNGEON_BAN_POSITION = 20331;
    public const int DUNGEON_HERO_NOT_SELECTED = 20332;
    public const int DUNGEON_HERO_NOT_FULL_ASK = 20333;
    public const int DUNGEON_X_GRADE = 20334;
    public const int DUNGEON_DESC_END_GRADE = 20335;
    public const int DUNGEON_DESC_REWARD_GET = 20336;
    public const int DUNGEON_EXIT = 20337;
    public const int DUNGEON_EXIT_NOT_YET = 20338;

    public const int DUNGEON_IM_COMPLETE = 20482;

    public const int EXPEDITION_COMPLETE_ZERO = 20422;
    public const int EXPEDITION_HERO_NOT_FULL_ASK = 20339;
    public const int EXPEDITION_HERO_RECOMMAND = 20340;
    public const int EXPEDITION_HERO_RECOMMAND_SYNERGY = 20341;
    public const int EXPEDITION_HERO_RECOMMAND_STAR = 20342;
    public const int EXPEDITION_HERO_AUTOFILL = 20426;
    public const int EXPEDITION_IM_COMPLETE = 20514;
    public const int EXPEDITION_COMPLETE = 20515;

    public const int REBIRTH_TITLE_N_STAGE_REWARD = 20343;

    public const int QUEST_GAIN_COMPLETE = 20344;
    public const int QUEST_GAIN_NOTHING = 20345;
    public const int CONTENTS_UPDATING = 20346;

    public const int DescItem_RelicRandom = 20347;
    public const int DescItem_GameSpeed = 20348;
    public const int DescItem_LoginRewardHeros = 20349;
    public const int DescItem_BuffAtkUp10 = 20350;
    public const int RELIC_RANDOM_X_ = DescItem_RelicRandom;
    public const int HOUR_X__FAST_GAME_SPEED = DescItem_GameSpeed;
    public const int GRADE_UP_REWARD = DescItem_LoginRewardHeros;
    public const int LOGIN_REWARD_BUFF_ITEM_DESC = DescItem_BuffAtkUp10;
    public const int LOGIN_REWARD_TITLE = 20351;
    public const int ONE_STORE_ERROR_WORKING = 20352;

    public const int EXPEDTIONING = 20420;
    public const int EXPEDTION_COMPLETE = 20421;
    public const int TRAINING = 20423;
    public const int TRAINING_END = 20424;
    public const int TRAINING_CANCEL = 20512;
    public const int TRAINING_IM_COMPLETE = 20513;

    public const int TIME_MIN = 20354;
    public const int TIME_HOUR = 20355;
    public const int TIME_DAY = 20356;

    public const int ItemName_AutoLevelUp = 20357;
    public const int ItemName_AutoSingleBattle = 20358;
    public const int ItemName_AutoSkipAds = 20359;
    public const int ITEMNAME_AUTO_RNDTIME = 20360;

    public const int RANKING_REFRESH_CAN = 20361;
    public const int REANKING_REFRESH = 20362;

    public const int STORY_BOSS_PRESENT_TEXT1 = 20363;
    public const int STORY_BOSS_PRESENT_TEXT2 = 20364;
    public const int STORY_BOSS_PRESENT_TEXT3 = 20365;

    public const int QUIT_SAVE_AND_QUIT_SERVER = 20366;
    public const string SKILL_RESET_TICKET_ZERO_GO_SHOP = "SP회수권이 없습니다.\n상점으로 이동하시겠습니까?";

    /// <summary>
    /// Ban reasons by type: server, another device, new version, time.
    /// </summary>
    public const int BAN_SERVER = 20368;
    public const int BAN_ANOTHER_DEVICE = 20369;
    public const int BAN_NEW_VERSION = 20370;
    public const int BAN_TIME = 20371;

    public const int WINNER = 20372;
    public const int LOSER = 20373;
    public const int DRAW = 20374;

    public const int PVP_SELECT_CHARACTER = 20375;
    public const int PVP_WAIT_MATCHING = 20376;
    public const int PVP_BATTLE_READY = 20377;
    /// <summary>
    /// Fixed Korean text, not localized.
    /// </summary>
    public const string PVP_CANNOT_CHANGE_GAME_SPEED = "PvP 중에는 속도를 변경할 수 없습니다.";
    public const int PVP_POINT = 20379;
    public const int PVP_WIN_PERFECT = 20380;
    public const int PVP_LOSW_PERFECT = 20381;
    public const int PVP_WIN_NORMAL = 20382;
    public const int PVP_LOSW_NORMAL = 20383;
    public const int PVP_ASK_OUT = 20384;
    public const int PVP_DRAW = 20385;
    public const int PVP_MATCHING_FAIL = 20386;
    public const int PVP_NEED_TICKET = 20387;

    public const int ASK_QUEST_RESET = 20388;
    public const int ASK_QUEST_COMPLETE = 20389;

    public const int EXPEDITION = 20412;
    public const int EXPEDITION_DESC_1 = 20428;
    public const int EXPEDITION_DESC_2 = 20429;
    public const int EXPEDITION_DESC_TIME = 20430;
    public const int TRAINING_START = 20448;
    public const int RECOMMAND = 20431;
    public const int LV_UP_1 = 20434;
    public const int SETTING = 20435;
    public const int SOUND_ON = 20436;
    public const int SOUND_OFF = 20437;
    public const int EFFECT_ON = 20438;
    public const int EFFECT_OFF = 20439;
    public const int FPS_LIMIT = 20440;
    public const int LOCK_MODE_ON = 20441;
    public const int LOCK_MODE_OFF = 20442;
    public const int RELEASE_LOCK_MODE = 20443;
    /// <summary>
    /// The recorded text allows up to 4 selections.
    /// </summary>
    public const int THREE_OF_KINGDOM_HELP_MESSAGE = 20444; // 최대 4개까지 선택 가능합니다.
    public const int SERVICE_TERM_OPEN_CAFE = 20445;

    public const int TOUCH_COUPON_INPUT = 20446; // 쿠폰 입력해 주세요.
    public const int CHANGE_GOOGLE_ID = 20447; // 구글 로그인 전환

    public const int NOTICE_TITLE = 20498;
    public const int UPDATE_TITLE = 20499;
    public const int TODAY_NOT_SEE_CHECK = 20500;

    public const int PVP_DESC_1 = 20524;
    public const int PVP_DESC_2 = 20525;

    public const int CHECK_COUPON = 20535; // cp는 현재 조정중입니다
    public const int NOT_INPUT = 20536;  //입력 안됨
    public const int USED_COUPON = 20537;  //이미 사용한 쿠폰
    public const int LAST_COUPON = 20538;  //마지막 쿠폰

    public const int NEWBIE_PRESENT_STONE = 20540; // 첫 임관 기념으로 특별 선물을 드립니다.

    public const int PVP_REWARD_DESC = 20550;
}
