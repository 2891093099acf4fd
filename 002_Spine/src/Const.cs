/*
 * Shared constant values for ids, flags, unit classes, distances, Spine event names, weekdays and
 * animation names.
 */
using UnityEngine;

public class Const {
    public const string NULL_STRING = "";
    public const int NULL_ID = 0;
    public const string NULL_ID_SERVER = "null";

    public const int BAD_INT = -1;

    public const int INT_CLOSED = 0;
    public const int INT_OPEND  = 1;

    public const int INT_TRUE = 1;
    public const int INT_FALSE = 0;

    public const int SAMLL_VALUE = 1;

    public const float TIME_AFTER_ACTION = 1f;

    /// <summary> 탱커. </summary>
    public const int        UNIT_CLASS_TANKER           = 1;
    /// <summary> 근딜러. </summary>
    public const int        UNIT_CLASS_MELEE_ATTACKER   = 2;
    /// <summary> 원딜러. </summary>
    public const int        UNIT_CLASS_RANGED_ATTACKER  = 3;
    /// <summary> 마딜러. </summary>
    public const int        UNIT_CLASS_MAGICAL_ATTACKER = 4;
    /// <summary> 힐러. </summary>
    public const int        UNIT_CLASS_HEALER           = 5;
    /// <summary> 지원가. </summary>
    public const int        UNIT_CLASS_SUPPORTER        = 6;

    public const float      DIST_FACTOR                 = 2f;       // 유닛이 쳐다보는 최대거리.

    public const float      SCALE_BOSS                  = 1.5f;

    public const float      INFINITY_RANGE              = 100f;     // ∞ 적 찾을 수 있는 거리.

    // Spine 이벤트 명.
    public const string     SPINE_EVENT_ATK_NOW         = "atk_now";
    public const string     SPINE_EVENT_ATK_END         = "atk_end";

    // 삭제.
    public const string     SORT_DOWN                   = "down";

    /// <summary>
    /// Vector3 cannot be const, so this is a plain static field; because it is not readonly, any
    /// assignment changes it for every user.
    /// </summary>
    public static Vector3   PLAYER_FRONT                = new Vector3(0f, 0f, -0.1f);

    // 일주일 7개로 설정.
    public const int DAY_MONDAY = 1;                                // 월요일.
    /// <summary>
    /// Days run from 1 to 7, Monday to Sunday, so they do not match System.DayOfWeek, where Sunday
    /// is 0.
    /// </summary>
    public const int DAY_TUESDAY = 2;
    public const int DAY_WEDNESDAY = 3;
    public const int DAY_THURSDAY = 4;
    public const int DAY_FRIDAY = 5;
    public const int DAY_SATURDAY = 6;
    public const int DAY_SUNDAY = 7;                                // 일요일.

    // 애니메이션 상수.
    public const string ANIM_BRING_IN = "bring_in";
    public const string ANIM_DISSMISS = "dissmiss";

    public const int ADS_VIEW_JEM_GAIN = 50;
}
