/// <summary>
/// Which button a UiGameNotice marks.
/// </summary>
public enum GameNoticeType
{
	QuestBtn,
	RelicBtn,
	ExpeditionBtn,
}
