/*
 * Singleton holding one PLock per game feature, from hero placement and camera scrolling to
 * rebirth, ranking and dungeon, as public fields that other code reads and changes directly.
 */
using UnityEngine;

public class GameLock : MonoBehaviour
{
	public PLock lockPlaceHero = new PLock();

	public PLock lock_givePieceOrGradeStone = new PLock();

	public PLock lock_scrollCamera = new PLock();

	public PLock lock_ui_levelUp = new PLock();

	public PLock lock_singleBattle = new PLock();

	public PLock lock_heroPushToBattleAuto = new PLock();

	public PLock lockExchageHero = new PLock();

	public PLock lock_ui_btnDogam = new PLock();

	public PLock lock_ui_topButtons = new PLock();

	public PLock lock_ui_skillUse = new PLock();

	public PLock lock_stageEndCheck = new PLock();

	public PLock lock_playerDie = new PLock();

	public PLock lock_enemyDie = new PLock();

	public PLock lockHpDown = new PLock();

	public PLock lock_uiHeroStarUp = new PLock();

	public PLock lock_uiGradeUp = new PLock();

	public PLock lockStartTutorial = new PLock();

	public PLock lock_autoSkill = new PLock();

	public PLock lock_gaebal = new PLock();

	public PLock lock_rebirth = new PLock();

	public PLock lock_ranking = new PLock();

	public PLock lock_dungeon = new PLock();

	public static GameLock ins
	{
		get;
		private set;
	}

	/// <summary>
	/// Does nothing when an instance already exists; otherwise it parents the new object under the
	/// transform that PTransformHolder returns for "Manager".
	/// </summary>
	public static void Create()
	{
		if (ins == null)
		{
			GameObject obj = new GameObject("GameLock");
			obj.transform.SetParent(PTransformHolder.GetTransform("Manager"));
			ins = obj.AddComponent<GameLock>();
		}
	}

	private void OnDestroy()
	{
		// Only the current singleton clears ins, so destroying a stray second instance leaves the
		// registered one reachable.
		if (ins == this)
		{
			ins = null;
		}
	}
}
