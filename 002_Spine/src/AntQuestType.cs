/// <summary>
/// What an AntQuest updates.
/// </summary>
public enum AntQuestType
{
	Title,
	Desc,
	RewardIcon,
	RewardCount,
	CompleteJem,
	ResetJem,
	WaitResetTimer,
	Switch_State,
	UpdateWhenSwitchState,
	Active_State_WaitReset,
	UnitViewDesc,
}
