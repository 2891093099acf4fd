/*
 * Central hub for game-wide events: each public raise method invokes one matching event with its
 * arguments, so any code holding the lazily created singleton can notify every subscriber without
 * referencing them. Every event starts with an empty delegate, so raising one that has no
 * subscribers does nothing instead of throwing.
 */
using System;
using UnityEngine;

public class GameEvent : MonoBehaviour
{
	/// <summary>
	/// The empty initializer stays in the invocation list, so handlers added with += run alongside
	/// it, and removing every real handler never leaves the event null.
	/// </summary>
	public event Action<int> onDeadHero = delegate
	{
	};

	public event Action onPlayerUseSkill = delegate
	{
	};

	public event Action<int, int> onChangedHeroStarUp = delegate
	{
	};

	public event Action<int, int> onChangedHeroLevel = delegate
	{
	};

	public event Action onBuyHeroInShop = delegate
	{
	};

	/// <summary>
	/// Raised by EventStartSingleBattle with the two hero ids in the order they were passed.
	/// </summary>
	public event Action<int, int> onStarSingleBattle = delegate
	{
	};

	public event Action onSingleBattleWin = delegate
	{
	};

	public event Action<int> onChangedStage = delegate
	{
	};

	public event Action onStage_Start = delegate
	{
	};

	public event Action<BigInt> onGetGoldFromField = delegate
	{
	};

	public event Action<eStageResult> onStageEnd = delegate
	{
	};

	public event Action<int> onRebirthStart = delegate
	{
	};

	public event Action<int, int> onChangedWave = delegate
	{
	};

	public event Action onChangedRelicCatchLevelUpAble = delegate
	{
	};

	public event Action onChangedDay = delegate
	{
	};

	public event Action<int> onQuest_ChangedState = delegate
	{
	};

	public event Action<int> onEnemyKill = delegate
	{
	};

	public event Action onQuest_ChangedRewardGainAbleCount = delegate
	{
	};

	public event Action onChanged_AllUpgradeCatchedGold = delegate
	{
	};

	public event Action onChanged_ExpeditionProcess = delegate
	{
	};

	public static GameEvent ins
	{
		get;
		private set;
	}

	/// <summary>
	/// Calling this again while an instance exists does nothing; the new GameObject is created at
	/// the scene root with no parent.
	/// </summary>
	public static void Create()
	{
		if (ins == null)
		{
			GameObject obj = new GameObject("GameEvent");
			ins = obj.AddComponent<GameEvent>();
		}
	}

	/// <summary>
	/// Clears the static reference unconditionally, so ins stays null after this object is
	/// destroyed until Create runs again.
	/// </summary>
	private void OnDestroy()
	{
		ins = null;
	}

	public void EventDeadHero(int _deadHero)
	{
		// Handlers run synchronously in subscription order; an exception thrown by one stops the
		// rest and propagates to the caller.
		this.onDeadHero(_deadHero);
	}

	public void EvnetPlayerUseSkill()
	{
		this.onPlayerUseSkill();
	}

	public void EventChangedHeroStarUp(int _heroId, int _starCount)
	{
		this.onChangedHeroStarUp(_heroId, _starCount);
	}

	public void EventChangedHeroLevel(int _heroId, int _level)
	{
		this.onChangedHeroLevel(_heroId, _level);
	}

	public void EventChangedBuyHeroInShop()
	{
		this.onBuyHeroInShop();
	}

	public void EventStartSingleBattle(int _heroIdA, int _heroIdB)
	{
		this.onStarSingleBattle(_heroIdA, _heroIdB);
	}

	public void EventSingleBattleWin()
	{
		this.onSingleBattleWin();
	}

	public void EventChangedStage(int _currentStage)
	{
		this.onChangedStage(_currentStage);
	}

	public void Event_Stage_Start()
	{
		this.onStage_Start();
	}

	public void Event_Get_GoldFromField(BigInt _b)
	{
		this.onGetGoldFromField(_b);
	}

	public void Event_Stage_End(eStageResult _r)
	{
		this.onStageEnd(_r);
	}

	public void Event_Rebirth_Start(int _stage)
	{
		this.onRebirthStart(_stage);
	}

	/// <summary>
	/// Passes the current wave and the total count straight through, with no range check here.
	/// </summary>
	public void EventChangedEnemyWave(int _wave, int _total)
	{
		this.onChangedWave(_wave, _total);
	}

	public void EventRelicChangedCatchLevelUpAble()
	{
		this.onChangedRelicCatchLevelUpAble();
	}

	public void EventChangedDay()
	{
		this.onChangedDay();
	}

	public void EventQuest_ChangedState(int _index)
	{
		this.onQuest_ChangedState(_index);
	}

	public void Event_EnemyKill(int _id)
	{
		this.onEnemyKill(_id);
	}

	public void EventQuest_ChangedRewardGainAbleCount()
	{
		this.onQuest_ChangedRewardGainAbleCount();
	}

	public void EventAllUpgrade_ChangedCatchedGold()
	{
		this.onChanged_AllUpgradeCatchedGold();
	}

	public void EventExpedition_ChangedProcess()
	{
		this.onChanged_ExpeditionProcess();
	}
}
