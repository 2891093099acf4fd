/// <summary>
/// A unit part that is set up, played and stopped (UnitFight, UnitSkillReady, UnitStun).
/// </summary>
public interface IInOut
{
	void Init();
	void Play();
	void Stop();
}
