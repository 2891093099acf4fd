using UnityEngine;

/// <summary>
/// What a unit's HP gauge and skill icons read from their unit.
/// </summary>
public interface IGauge_SkillHolder_Notice
{
	Transform tn { get; }
	EUnitSide unitSide { get; }
	UnittHP unitHP { get; }
	Vector3 gaugePosition { get; }
	ActionNotice actionNotice { get; }
	SkillHolder skillHolder { get; }
}
