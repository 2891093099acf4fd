/*
 * Runs a timed auto-upgrade. While a PCountDown is running, the Co_Play coroutine ticks every 0.3
 * real seconds and, depending on the mode chosen in UiAuto_Levelup, levels heroes, levels Gaebal,
 * or alternates between the two. Load stores the saved remaining time, and In_Start must run after
 * it so it can subscribe to the countdown end and resume play. The PFSM moves through NULL, PLAY
 * and STOP. In_Play starts the countdown and the coroutine, and In_Stop is reached either from the
 * countdown-end event or from the coroutine's own check. Save writes the remaining time together
 * with the UI's pause flag and mode.
 */
using System.Collections;
using UnityEngine;

public class ShopItem_Auto_LevelUp : MonoBehaviour {
	/// <summary>
	/// Which side ON mode upgrades next; see the alternation in Co_Play.
	/// </summary>
	public enum AutoUpgradeType { Gaebal, Heros }

	// ========== Fsm
	PFSM fsm;
	// ========== Count Down
	PCountDown mCountDown;

	public event System.Action onStart = () => { };
	public event System.Action onEnd = () => { };
	public event System.Action onPause = () => { };
	// ========== Effect
	public AudioClip clipUpgrade;
	public AutoUpgradeType upgradeType = AutoUpgradeType.Heros;
	/// <summary>
	/// Counts successful hero upgrades since the last Gaebal upgrade in ON mode; reaching 5 hands
	/// the next turn to Gaebal.
	/// </summary>
	public int lvCount = 0;
	// ========== Key
	const string KEY_REMAIN_TIME = "key_shop_auto_levelup_remain";
	const string KEY_AUTO_LEVELUP_ACTIVE = "KEY_AUTO_LEVELUP_ACTIVE_001";
	const string KEY_AUTO_LEVELUP_ACTIVE_TYPE2 = "KEY_AUTO_LEVELUP_ACTIVE_TYPE2_000";
	// ========== Ins
	public static ShopItem_Auto_LevelUp ins { get; private set; }
	/// <summary>
	/// Holds the remaining seconds read by Load; In_Start resumes play only when this is above
	/// zero.
	/// </summary>
	float mLoadedRemainTime;
	// timer
	public PCountDown GetCountDown() {
		return mCountDown;
	}
	// ========================================
	void Awake() {
		ins = this;
		fsm = gameObject.AddComponent<PFSM>();
		mCountDown = gameObject.AddComponent<PCountDown>();
	}

	void OnDestroy() {

		fsm.ChangeState(EState.NULL);
		if (mCountDown != null) {
			mCountDown.onEnd -= OnEndCountDown;
		}

		if (ins == this) {
			ins = null;
		}
	}
	// ========== Control
	public void In_Start() {
		// Subscription happens only from NULL, so it runs before the first play; after a stop the
		// state is STOP and this block is skipped.
		if (fsm.currentState == EState.NULL) {
			mCountDown.onEnd += OnEndCountDown;
			if (mLoadedRemainTime > 0) {
				In_Play(mLoadedRemainTime);
			}
		}
	}
	// ========== Control
	public void In_Play(float _time) {
		// A run may start only from NULL or STOP, so a call during PLAY neither restarts the
		// countdown nor starts a second coroutine.
		if (fsm.currentState == EState.NULL || fsm.currentState == EState.STOP) {
			fsm.ChangeState(EState.PLAY, Out_Play);
			mCountDown.CountDown(_time);

			StartCoroutine(Co_Play());

			onStart();
		}
	}

	void Out_Play() {
		StopAllCoroutines();
	}

	public void In_Stop() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.STOP);

			onEnd();
		}
	}

	IEnumerator Co_Play() {
		float _delay1 = 0.3f;
		while (true) {
			yield return new WaitForSecondsRealtime(_delay1);

			// continue jumps past the isStop check at the bottom, so in OFF mode the stop comes
			// from OnEndCountDown calling In_Stop.
			if (UiAuto_Levelup.ins.Auto_type == AUTO_LEVELUP_TYPE.OFF) {
				continue;
			} else {

				switch (UiAuto_Levelup.ins.Auto_type) {
					case AUTO_LEVELUP_TYPE.OFF:
						break;
					case AUTO_LEVELUP_TYPE.CASTLE:
						if (IxvedexGaeBal.CanGaeBalLevelUp()) {
							IxvedexGaeBal.UpgradeLevel(1);
							PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
						}

						break;
					case AUTO_LEVELUP_TYPE.HERO:
						if (IxvedexHero.AllLevelUpgrade2()) {
							PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
						}
						break;
					// Alternates between the two sides. Five successful hero upgrades (lvCount 1
					// to 5) are followed by one Gaebal upgrade, which resets lvCount to 0. If the
					// Gaebal level cannot rise, every tick retries Gaebal and the heroes wait.
					case AUTO_LEVELUP_TYPE.ON:

						if (upgradeType == AutoUpgradeType.Heros) {
							if (IxvedexHero.AllLevelUpgrade2()) {
								PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
								lvCount++;
								if (lvCount >= 5) {
									upgradeType = AutoUpgradeType.Gaebal;
								}
							}

						} else if (upgradeType == AutoUpgradeType.Gaebal) {
							if (IxvedexGaeBal.CanGaeBalLevelUp()) {
								IxvedexGaeBal.UpgradeLevel(1);
								PSoundManager.ins.PlayEffect_Mix(clipUpgrade);

								lvCount = 0;
								upgradeType = AutoUpgradeType.Heros;
							}
						}

						break;
				}

			}

			if (mCountDown.isStop) {
				In_Stop();
				yield break;
			}
		}
	}
	// ==========
	public bool isPlaying { get {return fsm.currentState == EState.PLAY; }}
	// ========== AddTime
	public void AddTimeSecond(float _time) {
		// While playing, the countdown end is pushed back; otherwise a new run starts with _time
		// seconds, which In_Play allows only from NULL or STOP.
		if (isPlaying) {
			if (mCountDown.isCountDown) {
				mCountDown.PlusEndTime(_time);
			}
		} else {
			In_Play(_time); // 비활성화 되어있으면 새로 시작
		}
	}

	// ========== event CountDown end
	void OnEndCountDown() {
		In_Stop();
	}

	public void Save(PSaveKit _kit) {
		_kit.SetFloat(KEY_REMAIN_TIME, mCountDown.remainTime);

		// Stores the UI's pause flag under the active key and the UI's mode beside it. Load writes
		// both back into UiAuto_Levelup.ins, so that instance must exist before Load.
		_kit.SetBool(KEY_AUTO_LEVELUP_ACTIVE, UiAuto_Levelup.ins.isPause);
		_kit.SetObject(KEY_AUTO_LEVELUP_ACTIVE_TYPE2, UiAuto_Levelup.ins.Auto_type);
	}

	public float GetLoadedRemainTime() {
		return mLoadedRemainTime;
	}

	public void Load(PSaveKit _kit) {
		mLoadedRemainTime = _kit.GetFloat(KEY_REMAIN_TIME, 0);

		UiAuto_Levelup.ins.isPause = _kit.GetBool(KEY_AUTO_LEVELUP_ACTIVE, false);
		// Without a saved value the mode falls back to OFF.
		UiAuto_Levelup.ins.Auto_type = _kit.GetObject<AUTO_LEVELUP_TYPE>(KEY_AUTO_LEVELUP_ACTIVE_TYPE2, AUTO_LEVELUP_TYPE.OFF);
	}

	public float remainTime { get { return mCountDown.remainTime; }}

}
