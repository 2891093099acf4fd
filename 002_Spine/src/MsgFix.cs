/// <summary>
/// Texts and format strings that are not localized, plus extra message keys. Colour tags are
/// written as [RRGGBBAA] and closed with [-].
/// </summary>
public class MsgFix
{
    public const string N_STAGE = "{0} Stage";
    public const string N_STAGE_BOSS = "{0} Stage\nBoss";
    public const string FormX_X = "{0}/{1}";
    /// <summary>
    /// Shows cost over owned, both in the same yellow.
    /// </summary>
    public const string COST_COST_YELLOW = "[E5E543FF]{0} / {1}[-]";
    /// <summary>
    /// Puts the first value in red and the second in yellow. Presumably used when the first value
    /// does not meet the cost.
    /// </summary>
    public const string COST_COST_RED = "[FF3601FF]{0}[-] / [E5E543FF]{1}[-]";
    /// <summary>
    /// The format {0:0.##} shows at most two decimals and drops trailing zeros, so 12.5 gives
    /// "+12.5%" and 3 gives "+3%".
    /// </summary>
    public const string UPGRADE_VALUE_GREEN = "[00FF2CFF]+{0:0.##}%[-]";
    public const string UPGRADE_CURRENT_VALUE = "[E5E543FF]{0:0.##}%[-]";

    public const int UNIT_VIEW_TIME = 20397; // {x}초 동안 보스와 본성 보기
    public const int CONSUME_JEWEL = 20398; // 소지 젬 :
    public const int JEWEL = 20399; // 젬 x
    public const int TIMER_MSG = 20400; //탱커 들어올 때까지
    public const int TIMER_MSG2 = 20401;// 공격수 들어올 때까지
    public const int SKILL_RESET = 20402; // 스킬 초기화?
    /// <summary>
    /// {0} is the total number of tickets and {1} is the number used first.
    /// </summary>
    public const int SKILL_RESET_ALL_TICKET = 20403; // SP 되돌리는 주문서를 사용하시겠습니까? {0}개 중에 {1}개 부터 사용합니다.
    public const int SKILL_RESET_ALL_JEM = 20404; // 젬 {0}개로 스킬포인트 모두 초기화\n
    public const int EVENT_BONUS_JEM = 20405; // 젬 : {0} ({1})
    public const int EVENT_BONUS_GRADESTONE = 20406; // 진화석 : {0} ({1})
}
