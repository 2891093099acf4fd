/*
 * One relic row: it keeps the relic id set by Init, redraws its child widgets through
 * PUtil.UpdateDisplayAll, and forwards button presses to UiRelic.ins.
 */
using UnityEngine;

public class UiRelicItem : MonoBehaviour
{
	public int relicId { get; private set;}

	public void Init(int _id)
	{
		relicId = _id;
	}

	public void UpdateDisplay()
	{
		PUtil.UpdateDisplayAll (transform, relicId);
	}

	public void BtnTestGive()
	{
		UiRelic.ins.TestGive (relicId);
	}

	public void BtnLevelUp()
	{
		UiRelic.ins.LevelUp (this);
	}
}
