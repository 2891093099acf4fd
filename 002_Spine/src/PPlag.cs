/*
 * Holds named integer flag constants in one place.
 */
using UnityEngine;

public class PPlag
{
    public const int TEST_ENEMY_SKILL_READY_WHEN_STAGE_START = 101;
}
